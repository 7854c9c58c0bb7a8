using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Builds the flight plan from the device's file: strip lines, photo ticks, sequence numbers,
    /// start and end points, split into three legs coloured blue, red and black.
    /// </summary>
    public class FlyPlanLoader : MonoBehaviour
    {
        public List<FlyPlanStrip> strips = new List<FlyPlanStrip>();
        public SubFlightPlan SubFlightPlan1 = new SubFlightPlan();
        public SubFlightPlan SubFlightPlan2 = new SubFlightPlan();
        public SubFlightPlan SubFlightPlan3 = new SubFlightPlan();

        /// <summary>
        /// The three legs, blue, red and black.
        /// </summary>
        public SubFlightPlan[] Legs { get { return new SubFlightPlan[] { SubFlightPlan1, SubFlightPlan2, SubFlightPlan3 }; } }

        /// <summary>
        /// Centre of the plan, which the overview camera hangs from.
        /// </summary>
        public GameObject FlightPlanCenterObject;
        public GameObject StartPoint;
        public GameObject EndPoint;
        public Material LineMaterial;
        public float LineWidth = 2;
        public Color PhotoTickColor = Color.white;
        public Color RunPhotoColor = Color.green;

        /// <summary>
        /// Overview camera distance at which the whole plan fits the view.
        /// </summary>
        public float DefaultCameraHeight = 100;
        public boolean_record BoolRecord;

        /// <summary>
        /// The strip of the run the device reported.
        /// </summary>
        public FlyPlanStrip SelectedStrip;

        public bool IsStartEndEnabled { get { return StartPoint.activeSelf; } }

        /// <summary>
        /// Reads lines "displayString,startX,startZ,endX,endZ,originalPhotoCount,currentPhotoCount,single";
        /// strip i goes to leg (i mod 3) + 1.
        /// </summary>
        public void LoadFlightPlan()
        {
            if (ConfigurationFilesLoader.TcpFileRequester_Instance.FlyPlanMemoryStream == null)
            {
                return;
            }
            string data = new StreamReader(ConfigurationFilesLoader.TcpFileRequester_Instance.FlyPlanMemoryStream).ReadToEnd();
            Color[] colors = { Color.blue, Color.red, Color.black };
            foreach (string line in data.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = line.Trim().Split(',');
                FlyPlanStrip strip = new FlyPlanStrip(fields[0], ToPlanePoint(fields[1], fields[2]), ToPlanePoint(fields[3], fields[4]), int.Parse(fields[5]), int.Parse(fields[6]), fields[7] == "1");
                int leg = strips.Count % 3;
                CreateStripObjects(strip, colors[leg]);
                Legs[leg].strips.Add(strip);
                strips.Add(strip);
            }
            if (strips.Count == 0)
            {
                Debug.Log("FlyPlan MemoryStream is Empty!");
                return;
            }

            Vector3 min = strips[0].StartPoint;
            Vector3 max = strips[0].StartPoint;
            foreach (FlyPlanStrip strip in strips)
            {
                foreach (Vector3 point in new[] { strip.StartPoint, strip.EndPoint })
                {
                    min = new Vector3(Math.Min(min.x, point.x), FlyPlanStrip.Height, Math.Min(min.z, point.z));
                    max = new Vector3(Math.Max(max.x, point.x), FlyPlanStrip.Height, Math.Max(max.z, point.z));
                }
            }
            FlightPlanCenterObject.transform.position = (min + max) * 0.5f;
            // Half the plan's depth, or half its width over the camera's aspect, whichever is more.
            Camera overview = ConfigurationFilesLoader.CameraController_Instance.OverviewCamera.GetComponent<Camera>();
            DefaultCameraHeight = Math.Max((max.z - min.z) * 0.5f, (max.x - min.x) * 0.5f / overview.aspect);
            StartPoint.transform.position = strips[0].StartPoint;
            EndPoint.transform.position = strips[strips.Count - 1].EndPoint;
            EnableStarEndPoints(true);
            EnablePlannedPhotoTicks(true);
        }

        private static Vector3 ToPlanePoint(string x, string z)
        {
            Vector3 point = Position.NormlizedToVector3(x, z);
            return new Vector3(point.x, FlyPlanStrip.Height, point.z);
        }

        /// <summary>
        /// The strip's line, its photo ticks spread evenly from start to end (one in the middle of
        /// a single-photo strip) and its sequence number at its start.
        /// </summary>
        private void CreateStripObjects(FlyPlanStrip strip, Color color)
        {
            GameObject lineObject = new GameObject("Strip " + strip.displayString);
            lineObject.transform.parent = transform;
            strip.Line = lineObject.AddComponent<VectorObjectExtend>();
            strip.Line.InitLine("Strip Line " + strip.displayString, 2, LineWidth, color, LineMaterial);
            strip.Line.SetLine(new Vector3[] { strip.StartPoint, strip.EndPoint }, LineWidth, color);
            strip.Line.DrawLine();

            int count = strip.isSinglePhotoStrip ? 1 : strip.GetCurrentPhotoCount();
            for (int i = 0; i < count; i++)
            {
                GameObject tick = new GameObject("Photo Tick " + strip.displayString + "." + (i + 1));
                tick.transform.parent = lineObject.transform;
                tick.AddComponent<MeshFilter>();
                tick.AddComponent<MeshRenderer>().material.color = PhotoTickColor;
                float along = count == 1 ? 0.5f : (float)i / (count - 1);
                tick.transform.position = strip.StartPoint + (strip.EndPoint - strip.StartPoint) * along;
                strip.PhotoTicks.Add(tick);
            }

            strip.SeqNumber = new GameObject("Seq " + strip.displayString);
            strip.SeqNumber.transform.parent = lineObject.transform;
            strip.SeqNumber.AddComponent<MeshRenderer>();
            strip.SeqNumber.AddComponent<TextMesh>().text = strip.displayString;
            strip.SeqNumber.transform.position = strip.StartPoint;
        }

        public FlyPlanStrip GetStripByDisplayString(string displayString)
        {
            return strips.Find(strip => strip.displayString == displayString);
        }

        public void EnableStarEndPoints(bool enable)
        {
            StartPoint.SetActive(enable);
            EndPoint.SetActive(enable);
        }

        /// <summary>
        /// First photo of the first strip and last photo of the last strip.
        /// </summary>
        public void TurnOnFirstLastPhotos()
        {
            if (strips.Count == 0)
            {
                return;
            }
            strips[0].PhotoTicks[0].SetActive(true);
            List<GameObject> lastTicks = strips[strips.Count - 1].PhotoTicks;
            lastTicks[lastTicks.Count - 1].SetActive(true);
        }

        public void SetFlightPlanObjectPosition(Vector3 position)
        {
            FlightPlanCenterObject.transform.position = position;
        }

        public void SetStripsColor(Color color)
        {
            foreach (FlyPlanStrip strip in strips)
            {
                strip.Line.SetLineColor(color);
            }
        }

        /// <summary>
        /// Each line back to the colour of its leg.
        /// </summary>
        public void SetStripsDefaultColor()
        {
            foreach (FlyPlanStrip strip in strips)
            {
                strip.Line.ResetLineColor();
            }
        }

        /// <summary>
        /// The strip of the run in its own colour.
        /// </summary>
        public void TurnOnSelectStrip()
        {
            SelectedStrip.Line.EnableLine(true);
            SelectedStrip.Line.ResetLineColor();
        }

        public void TurnOnSelectedPhotoTicks()
        {
            foreach (GameObject tick in SelectedStrip.PhotoTicks)
            {
                tick.SetActive(true);
            }
        }

        /// <summary>
        /// Planned photo ticks are shown only when enabled and the display flags allow them.
        /// </summary>
        public void EnablePlannedPhotoTicks(bool enable)
        {
            foreach (FlyPlanStrip strip in strips)
            {
                foreach (GameObject tick in strip.PhotoTicks)
                {
                    tick.SetActive(enable && BoolRecord.photoTicksShow);
                }
            }
        }

        public void EnableStripSeqNumbers(bool enable)
        {
            foreach (FlyPlanStrip strip in strips)
            {
                strip.SeqNumber.SetActive(enable);
            }
        }

        /// <summary>
        /// Marks the run strip's photo ticks as run photos, one a frame.
        /// </summary>
        public IEnumerator DrawOverviewRunPhotos()
        {
            foreach (GameObject tick in SelectedStrip.PhotoTicks)
            {
                tick.GetComponent<Renderer>().material.color = RunPhotoColor;
                yield return null;
            }
        }

        /// <summary>
        /// Every photo tick back to its planned look and visibility.
        /// </summary>
        public void SetAllPlannedPhotoNormalView()
        {
            foreach (FlyPlanStrip strip in strips)
            {
                foreach (GameObject tick in strip.PhotoTicks)
                {
                    tick.GetComponent<Renderer>().material.color = PhotoTickColor;
                }
            }
            EnablePlannedPhotoTicks(true);
        }
    }
}
