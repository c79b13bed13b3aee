// Starts the server stand-ins on loopback: Photon at setting PHOTON_SERVER (default localhost:5055),
// Green at GREEN_SERVER (default localhost:5056). Runs until stopped.
using System;
using System.Threading;
using StandIn;

Console.WriteLine("Photon server stand-in on port " + PhotonServer.Start(LineServer.Port("PHOTON_SERVER", "localhost:5055")));
Console.WriteLine("Green server stand-in on port " + GreenServer.Start(LineServer.Port("GREEN_SERVER", "localhost:5056")));
Thread.Sleep(Timeout.Infinite);
