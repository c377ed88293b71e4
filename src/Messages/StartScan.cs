/*
 * Builds the robotics message that starts a scan, whose SOAP body is an empty StartScan element
 * set at construction.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
   internal class StartScan : RoboticsMessage
   {
      internal StartScan()
      {
         this.CreateMessage();
      }

      public override string ToString()
      {
         return GetMessageNameFromTag( SoapMessageTagStartScan );
      }

      private void CreateMessage()
      {
         this.SoapMessageBody = "<m:StartScan/>";
      }
   }
}
