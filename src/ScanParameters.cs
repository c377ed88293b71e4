namespace Overlord.Commands.GEIncell2000
{
    /// <summary>
    /// The values of one scan, set by INCell.Run and sent in the Protocol and ImageStack messages.
    /// </summary>
    internal class ScanParameters
    {
        internal string Protocol { get; set; }
        internal string FolderPath { get; set; }
        internal string FolderAnnotation { get; set; }
        internal string SaveType { get; set; }
    }
}
