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
         if( !String.IsNullOrEmpty( worklist ) )
         {
            // read the worklist string/file into a string reader
            StringReader _reader;
            // The argument is taken as a file path when such a file exists, otherwise as the XML
            // text itself.
            if( File.Exists( worklist ) )
            {
               using( var _stream = new StreamReader( worklist ) )
               {
                  _reader = new StringReader( _stream.ReadToEnd() );
               }
            }
            else
            {
               _reader = new StringReader( worklist );
            }

            // open an xml reader on the string reader
            var _settings = new XmlReaderSettings { CloseInput = true };

            var _plateNumber = 0;
            var _protocolName = string.Empty;
            var _annotation = string.Empty;

            using( var _xml = XmlReader.Create( _reader, _settings ) )
            {
               do
               {
                  // BasePath may appear anywhere in the document; the last occurrence wins.
                  if( _xml.Name == "BasePath" && _xml.NodeType == XmlNodeType.Element )
                  {
                     BasePath = _xml.ReadString();
                  }

                  if( _xml.Name == "Plate" && _xml.NodeType == XmlNodeType.Element )
                  {
                     // This inner loop shares the reader with the outer one and consumes the rest
                     // of the document, so all plates are read here and the outer loop then ends.
                     do
                     {
                        if( _xml.Name == "Number" && _xml.NodeType == XmlNodeType.Element )
                        {
                           // A non-numeric Number throws FormatException and aborts the whole
                           // load.
                           _plateNumber = int.Parse( _xml.ReadString() );
                        }

                        if( _xml.Name == "Protocol" && _xml.NodeType == XmlNodeType.Element )
                        {
                           _protocolName = _xml.ReadString();
                        }

                        if( _xml.Name == "Annotation" && _xml.NodeType == XmlNodeType.Element )
                        {
                           _annotation = _xml.ReadString();
                        }

                        // A plate is added at its end tag with whatever values were last read; the
                        // fields are not reset, so a plate missing Protocol or Annotation inherits
                        // the previous plate's value.
                        if( _xml.Name == "Plate" && _xml.NodeType == XmlNodeType.EndElement )
                        {
                           // add the plate to the collection
                           Add( _plateNumber, new Worklist( _plateNumber, _protocolName, _annotation ) );
                        }
                     } while( _xml.Read() );
                  }
               } while( _xml.Read() );
            }
         }
      }

      #endregion

      #region Public Methods

      public override string ToString()
      {
         StringBuilder xmlString;

         var _xmlSettings = new XmlWriterSettings { CloseOutput = true, OmitXmlDeclaration = true, Indent = true };

         using( var _xml = XmlWriter.Create( xmlString = new StringBuilder(), _xmlSettings ) )
         {
            _xml.WriteStartElement( "Worklist" );

            // Throws after the root start tag is written, so no partial XML is returned; the using
            // still disposes the writer.
            if( string.IsNullOrEmpty( BasePath ) )
            {
               throw new INCellException( "Worklist's Base Path has not been set yet" );
            }

            _xml.WriteElementString( "BasePath", BasePath );
            // Plates are written in dictionary enumeration order, not sorted by number.
            foreach( var _plate in this.Values )
            {
               _xml.WriteStartElement( "Plate" );
               _xml.WriteElementString( "Number", _plate.PlateNumber.ToString() );
               _xml.WriteElementString( "Protocol", _plate.ProtocolName );
               _xml.WriteElementString( "Annotation", _plate.Annotation );
               _xml.WriteEndElement();
            }

            _xml.WriteEndElement();
         }


         // The writer must be disposed first so buffered output is flushed into the builder.
         return xmlString.ToString();
      }

      #endregion

      #region Internal properties

      internal string BasePath { get; set; }

      #endregion
   }
}
