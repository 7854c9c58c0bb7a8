using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Builds one VOR prefab instance per non-empty line of vorFileLines under this transform and
    /// rescales all children when the zoom-driven scale changes.
    /// </summary>
    public class VorManagerScript : MonoBehaviour
    {
        // vor
        public string[] vorFileLines;
        public GameObject VORPrefab;
        private float prevscale;
        private void Start()
        {
            // VORs are only created when the lines were filled before Start, for example by
            // LoadVorPositions or the inspector; a later load does not create them.
            if (vorFileLines != null)
            {
                CreateVors();
            }
           
        }
        /// <summary>
        /// Scale is camera distance times vorscaler, clamped to VorScaleMin..VorScaleMax; with
        /// defaults a distance of 50 gives 0.5 and anything at or above 100 gives 1.
        /// </summary>
        private void Update()
        {
            // scale vors with camera distance
            vorScale = Mathf.Clamp(ConfigurationFilesLoader.CameraController_Instance.GetCameraDistance() * vorscaler, VorScaleMin, VorScaleMax);
        }
        private void LateUpdate()
        {
            // Children are rescaled only on frames where the scale differs from the last frame, so
            // a steady zoom costs nothing.
            if (prevscale != vorScale)
            {
                ScaleVors();
            }
            prevscale = vorScale;
        }
        private void ScaleVors()
        {
            // Every child is rescaled, not just entries of vorPositions, so any other object
            // parented here is resized too.
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                // Z stays 1 because the prefab is rotated 90 degrees about X to lie flat on the
                // map.
                child.transform.localScale = new Vector3(vorScale, vorScale, 1);
            }
        }

        public List<Vor> vorPositions = new List<Vor>();
        
        bool showVORs = true;
        public float VorScale { get { return vorScale; } }
        [SerializeField]
        private float vorScale = 1f;
        public float VorScaleMin = 0.1f;
        public float VorScaleMax= 1f;
        public float vorscaler = 0.01f;

        public void LoadVorPositions()
        {
            // The list is reset before the null check, so a missing stream leaves an empty list
            // while vorFileLines keeps its previous content.
            vorPositions = new List<Vor>();
            
            // check if the file does not exist
            if (object.ReferenceEquals(ConfigurationFilesLoader.TcpFileRequester_Instance.VORMemoryStream, null))
            {
                return;
            }
            // get the memory stream and store it to string reader
            StreamReader reader = new StreamReader(ConfigurationFilesLoader.TcpFileRequester_Instance.VORMemoryStream);
            string data = reader.ReadToEnd();// store to string
            if (String.IsNullOrEmpty(data))
            {
                // An empty stream leaves vorFileLines unchanged.
                Debug.Log("VOR MemoryStream is Empty!"); return;
            }
            // split the data into lines
            vorFileLines = data.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
        }
        /// <summary>
        /// Expects "id,normalizedA,normalizedB,name"; fewer than four non-empty fields throws
        /// IndexOutOfRangeException, and a non-numeric id throws FormatException.
        /// </summary>
        private void CreateVor(string inputString)
        {
            // instantiate the vor
           GameObject vor = Instantiate(VORPrefab) as GameObject;
            // set the vor's parent to gameobject its attached to in hiararchy
            vor.transform.parent = this.gameObject.transform;
            // get the vor data holder
            Vor _vorDataHolder = vor.GetComponent<Vor>();
            // A prefab without a Vor component still works because one is added here.
            if (_vorDataHolder == null)
            {
                Debug.LogWarning("Vor Script not found! Adding it.");
                vor.AddComponent<Vor>();
                _vorDataHolder = vor.GetComponent<Vor>();
            }
            // assign each set of numbers in list to its data
            string[] fields;
            // RemoveEmptyEntries drops empty fields, so ",," shifts later fields left instead of
            // leaving a gap.
            fields = inputString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            _vorDataHolder.id = int.Parse(fields[0]);
            _vorDataHolder.position = EvdaVan.MobileSnapSHOT.Position.NormlizedToVector3(fields[1], fields[2]);
            // The height from the normalized conversion is replaced with FlyPlanStrip.Height so
            // all VORs sit on the flight-plan plane.
            _vorDataHolder.position = new Vector3(_vorDataHolder.position.x, FlyPlanStrip.Height, _vorDataHolder.position.z);
            // This sets the GameObject name; the Name field stays unset.
            _vorDataHolder.name = fields[3];
            vorPositions.Add(_vorDataHolder);
            vor.transform.position = _vorDataHolder.position;
            // scale the vor
            vor.transform.localScale = new Vector3(vorScale, vorScale, 1f);
            // change the vor's orientation
            vor.transform.localEulerAngles = new Vector3(90, 0, 0);
            // change vor label text
            vor.transform.FindChild("VOR Label").GetComponent<UILabel>().text = _vorDataHolder.name;
        }

        /// <summary>
        /// Lines of length zero, such as a trailing newline, are skipped.
        /// </summary>
        private void CreateVors()
        {
            // loop through each vor string
            for (int i = 0; i < vorFileLines.Length; i++)
            {
                // create a vor based on this string data
                if (vorFileLines[i].Length > 0)
                {
                    CreateVor(vorFileLines[i]);
                }
            }
            // Publishes the same list instance, so a later LoadVorPositions gives GlobalVariables
            // a stale list until CreateVors runs again.
            GlobalVariables.vorPositions = vorPositions;
        }
    }
}
