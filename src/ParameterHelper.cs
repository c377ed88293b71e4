using System;
using System.Text;
using System.IO;
using System.Xml;

namespace Overlord.Commands.GEIncell2000
{
    /// <summary>
    /// Holds a step's settings and converts them to and from the GEINCell XML that ToString writes.
    /// </summary>
    class ParameterHelper
    {

        internal Command.ActionTypeEnum ActionType;
        internal string ProtocolFile;
        internal string BasePath = String.Empty;
        internal string ProtocolVariable = String.Empty;
        internal string FolderVariable = String.Empty;
        internal string AnnoVariable = String.Empty;
        internal string Annotation = String.Empty;
        internal string Cancel = String.Empty;
        internal string PlateNumber = String.Empty;
        internal string PlateCount = String.Empty;

        /// <summary>
        /// Null or empty input leaves every field at its default, and ActionType keeps the enum's
        /// zero value.
        /// </summary>
        internal ParameterHelper(string parameters)
        {

            if (!string.IsNullOrEmpty(parameters))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                {
                    // Closing the reader also disposes the StringReader, which the outer using
                    // disposes as well.
                    settings.CloseInput = true;
                }

                // The reader only moves forward, so elements must come in the order ToString
                // writes them; one that appears earlier than expected is skipped and its field
                // keeps its default.
                using (StringReader sr = new StringReader(parameters))
                using (XmlReader xtr = XmlReader.Create(sr, settings))
                {
                    // !Get the action type
                    if (xtr.ReadToDescendant("actionType"))
                        ActionType = (Command.ActionTypeEnum)
                            Enum.Parse(typeof(Command.ActionTypeEnum), xtr.ReadString());

                    // !Get the protocol being requested
                    if (xtr.ReadToFollowing("protocolFile"))
                        ProtocolFile = xtr.ReadString();

                    // !Get the base path variable
                    if (xtr.ReadToFollowing("basePath"))
                        BasePath = xtr.ReadString();

                    // !Get the protocol variable
                    if (xtr.ReadToFollowing("protocolVariable"))
                        ProtocolVariable = xtr.ReadString();

                    // !Get the folder variable
                    if (xtr.ReadToFollowing("folderVariable"))
                        FolderVariable = xtr.ReadString();

                    // !Get the cancel
                    if (xtr.ReadToFollowing("cancel"))
                        Cancel = xtr.ReadString();

                    // !Get the annotation requested
                    if (xtr.ReadToFollowing("annotation"))
                        Annotation = xtr.ReadString();

                    // !Get the annotation variable
                    if (xtr.ReadToFollowing("annoVariable"))
                        AnnoVariable = xtr.ReadString();

                    // !Get the plate number
                    if (xtr.ReadToFollowing("plateNumber"))
                        PlateNumber = xtr.ReadString();

                    // !Get the plate count
                    if (xtr.ReadToFollowing("plateCount"))
                        PlateCount = xtr.ReadString();
                }

            }

        }
        
        // Add ToString to return the parameters
        public override string ToString()
        {
            // The XML declaration is left out so that the string can be embedded in other XML.
            XmlWriterSettings tWriterSettings = new XmlWriterSettings();{
                tWriterSettings.CloseOutput = true;
                tWriterSettings.OmitXmlDeclaration = true;
            }

            StringBuilder sb = new StringBuilder(300);
            using (XmlWriter xWriter = XmlWriter.Create(sb, tWriterSettings))
            {
                // This element order is the order the constructor expects on read; change both
                // together.
                xWriter.WriteStartElement("GEINCell");
                xWriter.WriteElementString("actionType", ActionType.ToString());
                xWriter.WriteElementString("protocolFile", ProtocolFile);
                xWriter.WriteElementString("basePath", BasePath);
                xWriter.WriteElementString("protocolVariable", ProtocolVariable);
                xWriter.WriteElementString("folderVariable", FolderVariable);
                xWriter.WriteElementString("cancel", Cancel);
                xWriter.WriteElementString("annotation", Annotation);
                xWriter.WriteElementString("annoVariable", AnnoVariable);
                xWriter.WriteElementString("plateNumber", PlateNumber);
                xWriter.WriteElementString("plateCount", PlateCount);
                xWriter.WriteEndElement();
            }


            return sb.ToString();
        }

    }
}
