/*
 * Extension methods that shorten common steps on GameObjects, transforms and vectors: finding a
 * child's sprite, reading a label, resetting a transform, setting up and replaying a position
 * tween, painting a two-colour texture and formatting a vector.
 */
using UnityEngine;
using System.Globalization;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Shortcuts for GameObjects, transforms and vectors.
    /// </summary>
    public static class ExtensionMethods
    {
        public static UISprite FindChildUISprite(this GameObject gameObject, string name)
        {
            return gameObject.transform.FindChild(name).GetComponent<UISprite>();
        }

        public static UILabel GetUILabelComponent(this GameObject gameObject)
        {
            return gameObject.GetComponent<UILabel>();
        }

        /// <summary>
        /// Back to the parent's origin, unrotated and unscaled.
        /// </summary>
        public static void ResetTransform(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            transform.localScale = new Vector3(1, 1, 1);
        }

        public static void SetTweenPositionFromTo(this GameObject gameObject, Vector3 from, Vector3 to)
        {
            TweenPosition tween = gameObject.GetComponent<TweenPosition>();
            // Only the range changes; the tween is not restarted, so call
            // ResetAndPlayOnceTweenForward afterwards to play the new range.
            tween.from = from;
            tween.to = to;
        }

        public static void ResetAndPlayOnceTweenForward(this GameObject gameObject, tween_types type)
        {
            // The enum has only POSITION, so this branch is the method's whole effect.
            if (type == tween_types.POSITION)
            {
                TweenPosition tween = gameObject.GetComponent<TweenPosition>();
                // Rewinding first makes each call play from 'from' to 'to' again, even after the
                // tween has finished.
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }

        /// <summary>
        /// Gives the renderer a two-pixel texture: uv y 0 shows the fill, uv y 0.75 the border.
        /// </summary>
        public static void setColors(this GameObject gameObject, Color32 fillColor, Color32 borderColor)
        {
            // Width 1 and height 2: pixel row 0 holds the fill and row 1 the border.
            Texture2D texture = new Texture2D(1, 2);
            texture.SetPixel(0, 0, fillColor);
            texture.SetPixel(0, 1, borderColor);
            // Without Apply the SetPixel changes never reach the GPU.
            texture.Apply();
            gameObject.GetComponent<Renderer>().material.mainTexture = texture;
        }

        /// <summary>
        /// The "(x,y,z)" form that UnityHelper.ParseVector3 reads.
        /// </summary>
        public static string toStringExt(this Vector3 vector)
        {
            // Invariant culture writes 1.5 as "1.5", not "1,5", which would clash with the commas
            // between fields.
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", vector.x, vector.y, vector.z);
        }
    }
}
