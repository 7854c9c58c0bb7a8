using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using EvdaVan.MobileSnapSHOT;
using Xunit;

// The scene and the device's port are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the app as the host does and runs its frames.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// The port of the configuration file, where the device stand-in listens.
        /// </summary>
        public static readonly int DevicePort = int.Parse(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Configuration.xml")).Element("DevicePort").Value);

        public static void Start()
        {
            PlayerLoop.Clear();
            new GameObject("Configuration").AddComponent<ConfigurationFilesLoader>();
            Frames(2);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                PlayerLoop.Frame();
            }
        }

        /// <summary>
        /// Runs frames until the condition holds, for at most five seconds.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                PlayerLoop.Frame();
                System.Threading.Thread.Sleep(5);
            }
        }

        /// <summary>
        /// The component on the active object of that name.
        /// </summary>
        public static T Get<T>(string name)
        {
            return GameObject.Find(name).GetComponent<T>();
        }

        /// <summary>
        /// A click: the host sends the message to the named object.
        /// </summary>
        public static void Click(string name, string method, object value = null)
        {
            GameObject.Find(name).SendMessage(method, value);
            PlayerLoop.Frame();
        }
    }
}
