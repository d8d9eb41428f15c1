/*
 * Contract for a connector that connects, reports its connected, installed and COM status, and
 * verifies a version passed by reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace REX.Common
{
    public interface IREXConnector
    {
        bool Connect();
        bool Connected { get; }
        bool Installed { get; }
        bool IsCOMObject { get; }

        bool VerifyVersion(ref string Version, List<string> Versions);
        bool VerifyVersion(ref string Version);
    }
}
