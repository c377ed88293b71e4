/*
 * Lists protocol names as a sequence of <m:Protocol> elements inside <m:ProtocolList>. The body is
 * rebuilt on construction and on each SetProtocolList call, so it reflects the list's contents at
 * that moment.
 */
using System;
using System.Collections.Generic;

namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class ProtocolList : RoboticsMessage
    {

        #region Internal Variables

        private List<String> _protocolList;

        #endregion

        #region Constructors

        internal ProtocolList()
        {
            // Starts empty, so a new message sends <m:ProtocolList></m:ProtocolList>.
            _protocolList = new List<string>();
            CreateMessage();

        }

        #endregion

        #region Set/Get Method(s)

        internal void SetProtocolList(List<String> list)
        {

            // Keeps the caller's list, not a copy. Later changes to it reach the body only when
            // SetProtocolList runs again.
            _protocolList = list;

            CreateMessage();

        }
        internal List<String> GetProtocolList()
        {

            return _protocolList;

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagProtocolList);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:ProtocolList>";

            // A null list is allowed and, like an empty one, yields just the opening and closing
            // tags.
            if ((_protocolList != null) && (_protocolList.Count > 0))
            {
                
                for (int i=0; i<_protocolList.Count; i++)
                {

                    // Each name is XML-escaped, so ["P1", "P<2"] gives
                    // <m:Protocol>P1</m:Protocol><m:Protocol>P&lt;2</m:Protocol>.
                    this.SoapMessageBody = this.SoapMessageBody + "<m:Protocol>" + System.Security.SecurityElement.Escape(_protocolList[i].ToString()) + "</m:Protocol>";

                }

            }

            this.SoapMessageBody = this.SoapMessageBody + "</m:ProtocolList>";

        }

        #endregion

    }
}
