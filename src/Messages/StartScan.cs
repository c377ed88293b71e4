namespace Overlord.Commands.GEIncell2000.Messages
{
   internal class StartScan : RoboticsMessage
   {
      internal StartScan()
      {
         // The message body is fixed at construction; this message carries no parameters.
         this._createMessage();
      }

      public override string ToString()
      {
         return GetMessageNameFromTag( SoapMessageTagStartScan );
      }

      private void _createMessage()
      {
         this.SoapMessageBody = "<m:StartScan/>";
      }
   }
}
