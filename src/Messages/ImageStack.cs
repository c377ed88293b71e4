/*
 * Builds a command body that carries a base folder, an annotation and a folder-naming value inside
 * <m:ImageStack>. Every setter stores its value and then rebuilds the whole body, so
 * SoapMessageBody always reflects the latest fields. The constructor builds the body once from the
 * defaults: "unknown", "DATATIME" and an empty annotation.
 */
using System;

namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class ImageStack : RoboticsMessage
    {

        #region Internal Variables

        private string _baseFolderPath = "unknown";

        private string _folderNaming = "DATATIME";

        private string _annotation = string.Empty;
        
        #endregion

        #region Constructors

        internal ImageStack()
        {

            CreateMessage();

        }

        #endregion

        #region Set Method(s)

        /// <summary>
        /// Stores the annotation exactly as given, without the trimming and 30-character cut that
        /// SetAnnotation applies.
        /// </summary>
        internal void SetImageStack(string baseFolderPath, string folderNaming, string annotation)
        {
            
            _baseFolderPath = baseFolderPath;

            _folderNaming = folderNaming;

            _annotation = annotation;

            CreateMessage();

        }
        internal void SetBaseFolderPath(string baseFolderPath)
        {

            _baseFolderPath = baseFolderPath;

            CreateMessage();

        }
        internal void SetFolderNaming(string folderNaming)
        {

            _folderNaming = folderNaming;

            CreateMessage();

        }
        /// <summary>
        /// Trims the annotation, then keeps at most its first 30 characters. A 35-character
        /// annotation loses its last 5, and "  run A  " becomes "run A". A null argument throws at
        /// Trim.
        /// </summary>
        internal void SetAnnotation(string annotation)
        {
            annotation = annotation.Trim();
            if (annotation.Length > 30)
            {
                annotation = annotation.Substring(0, 30);
            }
            _annotation = annotation;

            CreateMessage();

        }
        
        #endregion

        #region Get Method(s)

        internal string GetBaseFolderPath()
        {

            return _baseFolderPath;

        }

        internal string GetFolderNaming()
        {

            return _folderNaming;

        }

        internal string GetAnnotation()
        {

            return _annotation;

        }

        #endregion
        
        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagImageStack);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // Folder path and annotation are XML-escaped, so "A&B" is sent as "A&amp;B". The
            // folder-naming value goes in unchanged, so it must already be valid element text.
            this.SoapMessageBody = "<m:ImageStack>" +
                "<m:BaseFolder>" + System.Security.SecurityElement.Escape(_baseFolderPath) + "</m:BaseFolder>" +
                "<m:Annotation>" + System.Security.SecurityElement.Escape(_annotation) + "</m:Annotation>" +
                "<m:FolderNaming>" + _folderNaming + "</m:FolderNaming>" +
                "</m:ImageStack>";
                
        }

        #endregion

    }
}
