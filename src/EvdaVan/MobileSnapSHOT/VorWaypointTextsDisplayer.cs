/*
 * Draws a waypoint marker on the map: a triangle from Triangle_ms plus two 3D text labels below
 * it, one for the nearest VOR and one for the selected VOR. Awake builds the triangle and starts a
 * coroutine that creates the labels one physics step later, and isWaypointMarkerMade guards every
 * use of them. Each frame, Update hides everything when no position is set, in track-up mode, or
 * under a perspective camera. Otherwise it applies new data when dataChanged is set, and it calls
 * ResizeBasedOnZoom whenever ZoomChanged reports a change, so sizes given in screen pixels keep
 * their size on screen. The public fields (position, the two texts, the show flags and
 * dataChanged) are its inputs.
 */
using UnityEngine;
using System.Collections;

namespace EvdaVan.MobileSnapSHOT
{
public class VorWaypointTextsDisplayer : MonoBehaviour
{
    /// <summary>
    /// Vector3.zero means there is no waypoint: Update hides the marker and labels while this
    /// equals zero. Unity's == on vectors treats values within a tiny tolerance of zero the same
    /// way.
    /// </summary>
    public Vector3 position = Vector3.zero;

    public bool positionChanged = false;
    /// <summary>
    /// Only takes effect through showTexts. It also changes the label spacing that
    /// ResizeBasedOnZoom picks.
    /// </summary>
    public bool showNearest = false;
    public bool showSelected = false;
    private bool showNearest_prev = false;
    private bool showSelected_prev = false;
    public string textToNearestVor = string.Empty;
    public string textToSelectedVor= string.Empty;

    private Triangle_ms triangle;

    /// <summary>
    /// Sizes in screen pixels. ResizeBasedOnZoom converts them to world units, and ZoomChanged
    /// compares them with their Last copies to notice edits.
    /// </summary>
    public float triangleBorderPixelWidth;
    public float trianglePixelSize;
    private float triangleLastPixelSize;
    private float triangleBorderLastPixelWidth;
    private float triangleBorderWidth = 0;
    private float triangleSize = 0;

    private GameObject textPrefab;
    private GameObject textToNearestVorGo;
    private GameObject textToSelectedVorGo;

    /// <summary>
    /// ResizeBasedOnZoom overwrites both distances on every resize (10 and 45, or 0 and 10,
    /// depending on showNearest), so a value set from outside lasts only until the next resize.
    /// </summary>
    public float textToNearestVorGoPixelDistanceToTriangle;
    public float textToSelectedVorGoPixelDistanceToTriangle;
    private float textToNearestVorGoPixelDistanceToTriangle_prev;
    private float textToSelectedVorGoPixelDistanceToTriangle_prev;
    public float textToNearestVorGoPixelFontSize;
    public float textToSelectedVorGoPixelFontSize;
    private float textToNearestVorGoPixelFontSize_prev;
    private float textToSelectedVorGoPixelFontSize_prev;

    public Color32 textColor;
    private Color32 textColor_prev;

    /// <summary>
    /// When true and the labels exist, Update copies position and both strings into the display and
    /// clears the flag. Before the labels are made it stays true, and it is handled on the first
    /// frame after they are.
    /// </summary>
    public bool dataChanged = false;

    /// <summary>
    /// Read only by ToString in this class.
    /// </summary>
    public string infobar_msg = string.Empty;

    private Camera currentCamera = null;
    private Camera lastCameraUsed = null;
    /// <summary>
    /// Cached by ZoomChanged. Each cached value is refreshed only when its own check is the one
    /// that fires.
    /// </summary>
    private float lastCameraHeightDifference = 0;
    private float lastCameraOrthographicSize = 0;

    /// <summary>
    /// Set inside the coroutine just before initTextsGo, with no yield in between, so no other code
    /// in this class sees it true while the labels are missing.
    /// </summary>
    private bool isWaypointMarkerMade = false;

    private void initTextsGo()
    {
        // The template holds the shared TextMesh settings and is left inactive. Clones made from
        // it therefore start inactive and stay hidden until showTexts turns them on.
        textPrefab = new GameObject();
        textPrefab.AddComponent<MeshRenderer>();
        textPrefab.AddComponent<TextMesh>();

        TextMesh text = textPrefab.GetComponent<TextMesh>();
        Font font = Resources.Load("Fonts/arialbd") as Font;
        text.font = font;
        Material font_mat = font.material;
        text.GetComponent<Renderer>().material = font_mat;

        text.alignment = TextAlignment.Center;
        text.color = Color.gray;
        text.anchor = TextAnchor.UpperCenter;
        text.fontStyle = FontStyle.Bold;
        text.fontSize = 512;
        text.lineSpacing = 2;
        text.characterSize = 1f;
        text.text = "123";
        text.richText = false;

        // The material colour comes from textColor at creation. Later colour changes are written
        // to this template's material by showTexts.
        textPrefab.GetComponent<Renderer>().material.shader = Shader.Find("GUI/3D Text Shader");
        textPrefab.GetComponent<Renderer>().material.color = textColor;

        textPrefab.name = "Text Prefab";
        textPrefab.transform.parent = transform;
        textPrefab.transform.localPosition = Vector3.zero;
        // The 90-degree turn about x is set on the template, and Instantiate copies it to both
        // labels.
        textPrefab.transform.Rotate(new Vector3(90, 0, 0));
        textPrefab.SetActive(false);

        // Each label is a copy of the template, parented under this object. The template itself
        // also stays as a child.
        textToNearestVorGo = (GameObject)Instantiate(textPrefab);
        textToNearestVorGo.transform.parent = transform;
        textToNearestVorGo.name = "Text to Nearest VOR";

        textToSelectedVorGo = (GameObject)Instantiate(textPrefab);
        textToSelectedVorGo.transform.parent = transform;
        textToSelectedVorGo.name = "Text to Selected VOR";
    }

    /// <summary>
    /// The texts are built one physics step later, and showTexts, the data update and the resize
    /// test isWaypointMarkerMade before touching them.
    /// </summary>
    private IEnumerator delayWaypointMarker()
    {
        yield return new WaitForFixedUpdate();
        isWaypointMarkerMade = true;
        initTextsGo();
    }

	void Awake()
    {
        positionChanged = false;
        showNearest = false;
        showSelected = false;
        showNearest_prev = showNearest;
        showSelected_prev = showSelected;
        textToNearestVor = string.Empty;
        textToSelectedVor = string.Empty;

        triangle = new Triangle_ms("Waypoint", Color.yellow, Color.black);
        triangle.attachTo(transform);

        triangleBorderPixelWidth = 1;
        trianglePixelSize = 10;
        triangleLastPixelSize = trianglePixelSize;
        triangleBorderLastPixelWidth = triangleBorderPixelWidth;
        triangleBorderWidth = 0;
        triangleSize = 0;

        StartCoroutine(delayWaypointMarker());

        textToNearestVorGoPixelDistanceToTriangle = 10;
        textToSelectedVorGoPixelDistanceToTriangle = 30;
        textToNearestVorGoPixelDistanceToTriangle_prev = textToNearestVorGoPixelDistanceToTriangle;
        textToSelectedVorGoPixelDistanceToTriangle_prev = textToSelectedVorGoPixelDistanceToTriangle;
        textToNearestVorGoPixelFontSize = 0.8f;
        textToSelectedVorGoPixelFontSize = 0.8f;
        textToNearestVorGoPixelFontSize_prev = textToNearestVorGoPixelFontSize;
        textToSelectedVorGoPixelFontSize_prev = textToSelectedVorGoPixelFontSize;

        // Must be set before initTextsGo runs, because the template's material colour is read from
        // it. The coroutine only resumes after a physics step, well after Awake has finished.
        textColor = new Color32(192, 192, 192, 255);
        textColor_prev = textColor;

        positionChanged = false;
        dataChanged = false;
        currentCamera = null;
        lastCameraUsed = null;
        lastCameraHeightDifference = 0;
	}

    /// <summary>
    /// Returns true for the first check that finds a difference, and updates only that check's
    /// cached value before returning. Several changes in one frame are therefore picked up over
    /// several frames, each causing its own resize. For example, a camera switch returns at once,
    /// and a different height or orthographic size on the new camera is reported on the following
    /// frames.
    /// </summary>
    private bool ZoomChanged(Camera currentCamera)
    {
        bool changed = false;
        // Side effect on every call: the snapshot cursor object is deactivated whenever it is
        // active, whether or not anything changed.
        if (ConfigurationFilesLoader.SnapShotInteraction_Instance.cursor.activeInHierarchy)
        {
            ConfigurationFilesLoader.SnapShotInteraction_Instance.cursor.SetActive(false);
        }
        // check if last camera used is same as this camera
        if (!object.ReferenceEquals(lastCameraUsed, currentCamera))
        {
            // On the first call lastCameraUsed is null, so this branch fires and forces an initial
            // resize.
            changed = true;
            lastCameraUsed = currentCamera;
            return changed;
        }
        // check if height distance is changed
        float currentCameraHeightDifference = currentCamera.transform.position.y - ConfigurationFilesLoader.AirplaneController_Instance.AirplaneModelTransform.position.y;
        if (currentCameraHeightDifference != lastCameraHeightDifference)
        {
            changed = true;
            lastCameraHeightDifference = currentCameraHeightDifference;
            return changed;
        }
        // check if orthographicSize is changed
        if (lastCameraOrthographicSize != currentCamera.orthographicSize)
        {
            changed = true;
            lastCameraOrthographicSize = currentCamera.orthographicSize;
            return changed;
        }
        // check if triangleLastPixelSize/triangleBorderLastPixelWidth is changed
        if (triangleLastPixelSize != trianglePixelSize || triangleBorderLastPixelWidth != triangleBorderPixelWidth)
        {
            changed = true;
            triangleLastPixelSize = trianglePixelSize;
            triangleBorderLastPixelWidth = triangleBorderPixelWidth;
            return changed;
        }
        // check if textToNearestVorGo/textToSelectedVorGo pixel distance to triangle changed
        if (textToNearestVorGoPixelDistanceToTriangle_prev != textToNearestVorGoPixelDistanceToTriangle
            || textToSelectedVorGoPixelDistanceToTriangle_prev != textToSelectedVorGoPixelDistanceToTriangle)
        {
            changed = true;
            textToNearestVorGoPixelDistanceToTriangle_prev = textToNearestVorGoPixelDistanceToTriangle;
            textToSelectedVorGoPixelDistanceToTriangle_prev = textToSelectedVorGoPixelDistanceToTriangle;
            return changed;
        }
        // check if textToNearestVorGo/textToSelectedVorGo pixel size changed
        if (textToNearestVorGoPixelFontSize_prev != textToNearestVorGoPixelFontSize
            || textToSelectedVorGoPixelFontSize_prev != textToSelectedVorGoPixelFontSize)
        {
            changed = true;
            textToNearestVorGoPixelFontSize_prev = textToNearestVorGoPixelFontSize;
            textToSelectedVorGoPixelFontSize_prev = textToSelectedVorGoPixelFontSize;
            return changed;
        }
        // check if show text to nearest vor / selected vor show change
        if (showNearest_prev != showNearest || showSelected_prev != showSelected)
        {
            // A show-flag toggle also changes the spacing that ResizeBasedOnZoom picks. Because
            // that resize writes new distances, the distance check above fires on the next frame
            // and causes one more resize.
            changed = true;
            showNearest_prev = showNearest;
            showSelected_prev = showSelected;
            return changed;
        }
        // check if text color changed
        if (textColor.r != textColor_prev.r || textColor.g != textColor_prev.g || textColor.b != textColor_prev.b || textColor.a != textColor_prev.a)
        {
            // A colour change triggers a resize even though ResizeBasedOnZoom ignores colour. The
            // showTexts call that follows is what writes the new colour to the template material.
            textColor_prev = textColor;
            changed = true;
            return changed;
        }
        return changed;
    }

    private void ResizeBasedOnZoom()
    {
        // The visible world width of the orthographic camera. Example: orthographicSize 50 and
        // aspect 16/9 give 50 × 2 × 1.778 ≈ 177.8 units.
        float width = currentCamera.orthographicSize * 2 * currentCamera.aspect;

        // text distances depend on whether the nearest vor text is shown
        if (showNearest)
        {
            textToNearestVorGoPixelDistanceToTriangle = 10;
            textToSelectedVorGoPixelDistanceToTriangle = 45;
        }
        else
        {
            textToNearestVorGoPixelDistanceToTriangle = 0;
            textToSelectedVorGoPixelDistanceToTriangle = 10;
        }

        // triangle resize based on zoom
        triangleBorderWidth = triangleBorderPixelWidth / Screen.width * width;
        // Converts pixels to world units as pixels / Screen.width × width. On a 1920-pixel-wide
        // screen with width 177.8, the default 10-pixel triangle becomes about 0.93 units and the
        // 1-pixel border about 0.09.
        triangleSize = trianglePixelSize / Screen.width * width;
        triangle.SetSizeAndWdith(triangleSize, triangleBorderWidth);

        // textToNearestVorGo/textToSelectedVorGo resize based on zoom
        float distanceInPixel = 0;
        Vector3 position;

        position = this.position;
        // Labels sit 20 units above the ground object, the same height Update gives the triangle.
        position.y = ConfigurationFilesLoader.BackgroundLoader_Instance.groundObject.transform.position.y + 20;
        distanceInPixel = textToNearestVorGoPixelDistanceToTriangle / Screen.width * width;
        // Offsets go toward negative z from the waypoint. With showNearest off, the nearest label
        // sits on the waypoint (offset 0) and the selected label sits 10 pixels away.
        position.z = this.position.z - distanceInPixel;
        textToNearestVorGo.transform.position = position;

        // The font "size" is a pixel-based scale: 0.8 pixels on the example screen gives a uniform
        // scale of about 0.074.
        distanceInPixel = textToNearestVorGoPixelFontSize / Screen.width * width;
        Vector3 scale = new Vector3(distanceInPixel, distanceInPixel, distanceInPixel);// the smaller the font size, the deeper the font look!
        textToNearestVorGo.transform.localScale = scale;

        position = this.position;
        position.y = ConfigurationFilesLoader.BackgroundLoader_Instance.groundObject.transform.position.y + 20;
        distanceInPixel = textToSelectedVorGoPixelDistanceToTriangle / Screen.width * width;
        position.z = this.position.z - distanceInPixel;
        textToSelectedVorGo.transform.position = position;

        distanceInPixel = textToSelectedVorGoPixelFontSize / Screen.width * width;
        scale = new Vector3(distanceInPixel, distanceInPixel, distanceInPixel);// the smaller the font size, the deeper the font look!
        textToSelectedVorGo.transform.localScale = scale;
    }

    /// <summary>
    /// Does nothing before the delayed creation, as the text objects do not exist yet.
    /// </summary>
    private void showTexts(bool shown)
    {
        if (!isWaypointMarkerMade)
        {
            return;
        }

        // hide everything only once!
        if (!shown)
        {
            if (textToNearestVorGo.activeInHierarchy)
            {
                textToNearestVorGo.SetActive(false);
            }

            if (textToSelectedVorGo.activeInHierarchy)
            {
                textToSelectedVorGo.SetActive(false);
            }

            return;
        }

        // update texts color if needed
        Color32 prefabTextColor = textPrefab.GetComponent<Renderer>().material.color;
        // The comparison is made against the template's material, not against the two label
        // copies.
        if (textColor.r != prefabTextColor.r || textColor.g != prefabTextColor.g || textColor.b != prefabTextColor.b || textColor.a != prefabTextColor.a)
        {
            textPrefab.GetComponent<Renderer>().material.color = textColor;
        }

        // otherwise, update texts show/hide states!
        if (showNearest)
        {
            // Unlike the hide path, these SetActive calls run on every showTexts(true), whatever
            // the current state.
            textToNearestVorGo.SetActive(true);
        }
        else
        {
            textToNearestVorGo.SetActive(false);
        }

        if (showSelected)
        {
            textToSelectedVorGo.SetActive(true);
        }
        else
        {
            textToSelectedVorGo.SetActive(false);
        }
    }

    void Update()
    {
        bool needToUpdate = false;
        if (position == Vector3.zero)
        {
            // Each early exit resets triangle.shown and refreshes the triangle on every frame
            // while its condition holds. The false flag then forces a resize and a show on the
            // first frame the marker is visible again.
            triangle.shown = false;
            triangle.updateDisplay();
            showTexts(false);
            return;
        }

        if (ConfigurationFilesLoader.SnapShotButtonPanel_Instance.TrackupButton.IsTrackup)
        {
            triangle.shown = false;
            triangle.updateDisplay();
            showTexts(false);
            return;
        }

        currentCamera = ConfigurationFilesLoader.CameraController_Instance.GetCurrentViewingCamera();

        // if the triangle is not within view, dont compute for more and return
        if (!currentCamera.orthographic)
        {
            // Only an orthographic camera is handled, since every size is derived from
            // orthographicSize.
            triangle.shown = false;
            triangle.updateDisplay();
            showTexts(false);
            return;
        }

        // if the position is changed, change the triangle position and the text to VORs data
        if (dataChanged && isWaypointMarkerMade)
        {
            // A copy of position, lifted to ground height plus 20. The stored position keeps its
            // own y.
            Vector3 position = this.position;
            position.y = ConfigurationFilesLoader.BackgroundLoader_Instance.groundObject.transform.position.y + 20;
            triangle.SetPosition(position);

            TextMesh text = textToNearestVorGo.GetComponent<TextMesh>();
            text.text = textToNearestVor;

            text = textToSelectedVorGo.GetComponent<TextMesh>();
            text.text = textToSelectedVor;

            needToUpdate = true;
            dataChanged = false;
        }

        // if zoom distance is changed, resize appropriately
        {
            // needToUpdate is set again so a zoom-only change also refreshes the display, and a
            // marker hidden in an earlier frame is shown again.
            if (isWaypointMarkerMade && (ZoomChanged(currentCamera) || needToUpdate || !triangle.shown))
            {
                // ZoomChanged is the first operand of the condition, so it runs every frame once
                // the labels exist, even when needToUpdate is already true. Each run updates its
                // caches and hides the cursor.
                ResizeBasedOnZoom();
                needToUpdate = true;
            }
        }

        // if something is changed, update the display
        if (needToUpdate)
        {
            // Reached after new data or any resize. Frames with no change skip the display update
            // entirely.
            triangle.shown = true;
            triangle.updateDisplay();

            showTexts(true);
        }
	}

    public override string ToString()
    {
        // Builds a one-line summary of the public inputs, with position first and infobar_msg
        // last.
        string text = string.Empty;
        text += "Position: " + position.toStringExt();
        text += " show_nearest_text: " + showNearest;
        text += " show_selected_text: " + showSelected;
        text += " text_to_nearest_VOR: " + textToNearestVor;
        text += " text_to_selected_VOR: " + textToSelectedVor;
        text += " infobar_msg: " + infobar_msg;
        return text;
    }
}
}
