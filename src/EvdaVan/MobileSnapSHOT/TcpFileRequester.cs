using UnityEngine;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Fetches the device's files into memory, one connection a file.
    /// </summary>
    public class TcpFileRequester : MonoBehaviour
    {
        public MemoryStream VORMemoryStream;
        public MemoryStream BoolMemoryStream;
        public MemoryStream FlyPlanMemoryStream;

        public void RequestFiles(string address, int port)
        {
            VORMemoryStream = RequestFile(address, port, "vor.txt");
            BoolMemoryStream = RequestFile(address, port, "bool.xml");
            FlyPlanMemoryStream = RequestFile(address, port, "flightplan.txt");
        }

        /// <summary>
        /// Sends "file name" and reads the reply to its end; a file the device lacks comes back empty.
        /// </summary>
        private MemoryStream RequestFile(string address, int port, string name)
        {
            using (TcpClient client = new TcpClient(address, port))
            {
                NetworkStream stream = client.GetStream();
                byte[] request = Encoding.UTF8.GetBytes("file " + name + "\n");
                stream.Write(request, 0, request.Length);
                MemoryStream file = new MemoryStream();
                stream.CopyTo(file);
                file.Position = 0;
                Debug.Log("Fetched " + name + ": " + file.Length + " bytes");
                return file;
            }
        }
    }
}
