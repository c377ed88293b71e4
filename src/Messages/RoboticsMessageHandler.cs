using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Overlord.Commands.GEIncell2000.Messages
{
    /// <summary>
    /// Turns the text of one socket read back into messages.
    /// </summary>
    internal static class RoboticsMessageHandler
    {
        /// <summary>
        /// The text may hold several envelopes, each starting with SoapMessageStartingPattern,
        /// in this plug-in's envelope (soap: prefix, m: not declared) or the imager's (SOAP-ENV:
        /// prefix, m: declared). Each top-level element of a body gives one message of its tag;
        /// empty text gives an empty list.
        /// </summary>
        internal static List<RoboticsMessage> ParseXML(string xml)
        {
            var messages = new List<RoboticsMessage>();
            if (string.IsNullOrEmpty(xml)) return messages;

            foreach (var envelope in xml.Split(new[] { RoboticsMessage.SoapMessageStartingPattern }, StringSplitOptions.None))
            {
                if (envelope.Trim().Length == 0) continue;

                // Prefixes are read as part of the names, since the plug-in's own envelope does
                // not declare m:.
                var document = new XmlDocument();
                using (var reader = new XmlTextReader(new StringReader(RoboticsMessage.SoapMessageStartingPattern + envelope)) { Namespaces = false })
                {
                    document.Load(reader);
                }

                foreach (XmlNode body in document.DocumentElement.ChildNodes)
                {
                    if (!body.Name.EndsWith(":Body")) continue;

                    foreach (XmlNode element in body.ChildNodes)
                    {
                        if (element.NodeType != XmlNodeType.Element) continue;

                        var message = INCell.GetRobotMessageFromType(RoboticsMessage.GetMessageNameFromTag(element.Name));
                        if (message is ImagerState)
                        {
                            ((ImagerState)message).SetImagerState(int.Parse(element[RoboticsMessage.SoapMessageTagNumber].InnerText));
                        }
                        else if (message is Plate)
                        {
                            ((Plate)message).SetPlateStatus(element[RoboticsMessage.SoapMessageTagStatus].InnerText);
                        }
                        else if (message is ImagerMessage)
                        {
                            ((ImagerMessage)message).SetImagerMessage(element[RoboticsMessage.SoapMessageTagMessage].InnerText);
                        }
                        messages.Add(message);
                    }
                }
            }

            return messages;
        }
    }
}
