/*
 * Keeps a worklist's plate entries (number, protocol name, annotation) in a dictionary keyed by
 * plate number. The string constructor reads either a file path or raw XML text into the
 * collection. ToString writes the same Worklist, BasePath and Plate layout back, so its output can
 * be read again by that constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using Overlord.Commands.GEIncell2000.Exceptions;
using Overlord.Commands.GEIncell2000.Messages;

namespace Overlord.Commands.GEIncell2000.Worklist
{
   internal class Worklist
   {
      #region Construction

      internal Worklist( int plateNumber, string protocolName, string annotation )
      {
         PlateNumber = plateNumber;
         ProtocolName = protocolName;
         Annotation = annotation;
      }

      #endregion

      #region Public Properties

      internal int PlateNumber { get; private set; }
      internal string ProtocolName { get; private set; }
      internal string Annotation { get; private set; }

      #endregion
   }

   internal class WorklistCollection : Dictionary<int, Worklist>
   {
      #region Construction

      internal WorklistCollection()
      {
         // initialize the collection
         BasePath = String.Empty;
      }

      internal WorklistCollection( string worklist )
      {
         // unpack the worklist xml
         BasePath = String.Empty;
         // Null or empty input leaves an empty collection with an empty BasePath.
         if( !String.IsNullOrEmpty( worklist ) )
         {
            // read the worklist string/file into a string reader
            StringReader reader;
            // A string naming an existing file is read as that file's contents; anything else is
            // parsed as XML text.
            if( File.Exists( worklist ) )
            {
               using( var stream = new StreamReader( worklist ) )
               {
                  reader = new StringReader( stream.ReadToEnd() );
               }
            }
            else
            {
               reader = new StringReader( worklist );
            }

            // open an xml reader on the string reader
            var settings = new XmlReaderSettings { CloseInput = true };

            // These keep the last values read and are not reset between plates, so a Plate without
            // an Annotation element takes the previous plate's annotation.
            var plateNumber = 0;
            var protocolName = string.Empty;
            var annotation = string.Empty;

            // CloseInput makes disposing the XmlReader also close the StringReader.
            using( var xml = XmlReader.Create( reader, settings ) )
            {
               do
               {
                  if( xml.Name == "BasePath" && xml.NodeType == XmlNodeType.Element )
                  {
                     BasePath = xml.ReadString();
                  }

                  // Once a Plate starts, the inner loop reads to the end of the document and
                  // handles all later plates. BasePath is therefore picked up only when it comes
                  // before the first Plate.
                  if( xml.Name == "Plate" && xml.NodeType == XmlNodeType.Element )
                  {
                     do
                     {
                        if( xml.Name == "Number" && xml.NodeType == XmlNodeType.Element )
                        {
                           // A non-numeric Number makes int.Parse throw out of the constructor.
                           plateNumber = int.Parse( xml.ReadString() );
                        }

                        if( xml.Name == "Protocol" && xml.NodeType == XmlNodeType.Element )
                        {
                           protocolName = xml.ReadString();
                        }

                        if( xml.Name == "Annotation" && xml.NodeType == XmlNodeType.Element )
                        {
                           annotation = xml.ReadString();
                        }

                        // Each closing Plate tag adds an entry; Dictionary.Add throws on a
                        // repeated plate number, e.g. two plates numbered 3.
                        if( xml.Name == "Plate" && xml.NodeType == XmlNodeType.EndElement )
                        {
                           // add the plate to the collection
                           Add( plateNumber, new Worklist( plateNumber, protocolName, annotation ) );
                        }
                     } while( xml.Read() );
                  }
               } while( xml.Read() );
            }
         }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Output is indented and has no XML declaration, with plates in the dictionary's enumeration
      /// order. Example: Worklist &gt; BasePath, then Plate &gt; Number 1, Protocol, Annotation.
      /// </summary>
      public override string ToString()
      {
         StringBuilder xmlString;

         var xmlSettings = new XmlWriterSettings { CloseOutput = true, OmitXmlDeclaration = true, Indent = true };

         using( var xml = XmlWriter.Create( xmlString = new StringBuilder(), xmlSettings ) )
         {
            xml.WriteStartElement( "Worklist" );

            // An empty BasePath throws before any plate is written, so no partial string is
            // returned.
            if( string.IsNullOrEmpty( BasePath ) )
            {
               throw new INCellException( "Worklist's Base Path has not been set yet" );
            }

            xml.WriteElementString( "BasePath", BasePath );
            foreach( var plate in this.Values )
            {
               xml.WriteStartElement( "Plate" );
               xml.WriteElementString( "Number", plate.PlateNumber.ToString() );
               xml.WriteElementString( "Protocol", plate.ProtocolName );
               xml.WriteElementString( "Annotation", plate.Annotation );
               xml.WriteEndElement();
            }

            xml.WriteEndElement();
         }


         return xmlString.ToString();
      }

      #endregion

      #region Internal properties

      internal string BasePath { get; set; }

      #endregion
   }
}
