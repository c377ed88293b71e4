// Stand-in for the host's licence check, Overlord.Utilities.Security. It refuses every request
// that the licensed socket count does not cover; that count is 0, and only the tests can raise it.
using System.ComponentModel;

namespace Overlord.Utilities.Security
{
    public static class Control
    {
        private static int _licensedSockets;

        /// <summary>
        /// For the tests alone (internal, visible to the tests assembly).
        /// </summary>
        internal static void GrantSockets(int sockets)
        {
            _licensedSockets = sockets;
        }

        public static void ValidateSockets(int sockets)
        {
            if (sockets > _licensedSockets)
            {
                throw new LicenseException(typeof(Control), null,
                    $"The licence does not cover {sockets} socket(s); it covers {_licensedSockets}.");
            }
        }
    }
}
