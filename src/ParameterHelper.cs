/*
 * Parses an XML parameter string into public fields and writes the same fields back out as XML.
 * The constructor reads elements with a forward-only XmlReader, so the fields must appear in this
 * order: actionType, protocolFile, basePath, protocolVariable, folderVariable, cancel, annotation,
 * annoVariable, plateNumber, plateCount. ToString writes them in that same order under a GEINCell
 * root, so its output can be parsed again by the constructor.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace Overlord.Commands.GEIncell2000
{
    class ParameterHelper
    {

        /// <summary>
        /// ActionType keeps the enum's default value, and ProtocolFile stays null, when the
        /// parameter string is empty or lacks those elements. The other text fields default to
        /// empty strings.
        /// </summary>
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

        internal ParameterHelper(string parameters)
        {

            // A null or empty string skips parsing entirely, leaving every field at its default.
            if (!string.IsNullOrEmpty(parameters))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                {
                    // CloseInput makes disposing the reader also close the StringReader it wraps.
                    settings.CloseInput = true;
                }

                // Each ReadToFollowing searches forward from where the previous read stopped. An
                // element placed before one already read is therefore not found, and its field
                // keeps its default. An actionType text that is not an enum name makes Enum.Parse
                // throw.
                using (StringReader sr = new StringReader(parameters))
                using (XmlReader reader = XmlReader.Create(sr, settings))
                {
                    // !Get the action type
                    if (reader.ReadToDescendant("actionType"))
                        ActionType = (Command.ActionTypeEnum)
                            Enum.Parse(typeof(Command.ActionTypeEnum), reader.ReadString());

                    // !Get the protocol being requested
                    if (reader.ReadToFollowing("protocolFile"))
                        ProtocolFile = reader.ReadString();

                    // !Get the base path variable
                    if (reader.ReadToFollowing("basePath"))
                        BasePath = reader.ReadString();

                    // !Get the protocol variable
                    if (reader.ReadToFollowing("protocolVariable"))
                        ProtocolVariable = reader.ReadString();

                    // !Get the folder variable
                    if (reader.ReadToFollowing("folderVariable"))
                        FolderVariable = reader.ReadString();

                    // !Get the cancel
                    if (reader.ReadToFollowing("cancel"))
                        Cancel = reader.ReadString();

                    // !Get the annotation requested
                    if (reader.ReadToFollowing("annotation"))
                        Annotation = reader.ReadString();

                    // !Get the annotation variable
                    if (reader.ReadToFollowing("annoVariable"))
                        AnnoVariable = reader.ReadString();

                    // !Get the plate number
                    if (reader.ReadToFollowing("plateNumber"))
                        PlateNumber = reader.ReadString();

                    // !Get the plate count
                    if (reader.ReadToFollowing("plateCount"))
                        PlateCount = reader.ReadString();
                }

            }

        }
        
        // Add ToString to return the parameters
        public override string ToString()
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();{
                writerSettings.CloseOutput = true;
                // Omitting the declaration makes the result start directly with <GEINCell>.
                writerSettings.OmitXmlDeclaration = true;
            }

            StringBuilder sb = new StringBuilder(300);
            using (XmlWriter writer = XmlWriter.Create(sb, writerSettings))
            {
                writer.WriteStartElement("GEINCell");
                writer.WriteElementString("actionType", ActionType.ToString());
                // A null ProtocolFile still produces an empty protocolFile element, so all ten
                // elements appear in the output.
                writer.WriteElementString("protocolFile", ProtocolFile);
                writer.WriteElementString("basePath", BasePath);
                writer.WriteElementString("protocolVariable", ProtocolVariable);
                writer.WriteElementString("folderVariable", FolderVariable);
                writer.WriteElementString("cancel", Cancel);
                writer.WriteElementString("annotation", Annotation);
                writer.WriteElementString("annoVariable", AnnoVariable);
                writer.WriteElementString("plateNumber", PlateNumber);
                writer.WriteElementString("plateCount", PlateCount);
                writer.WriteEndElement();
            }


            // The writer is disposed before this line, which flushes its content into sb; reading
            // sb inside the using block could miss buffered output.
            return sb.ToString();
        }

    }
}
