using UnityEngine;
using System;
using System.Globalization;


/// <summary>
/// Static helpers for screen sizes, parsing, rounding, vectors and shutting down.
/// </summary>
public static class UnityHelper
{
    private static int screenWidth = 0;
    private static int screenHeight = 0;

    public static void StopGame()
    {

        if (EvdaVan.MobileSnapSHOT.ConfigurationFilesLoader.HasConnected) //close connection
        {
            // The server is logged off before the app quits so the connection is closed from both
            // ends.
            EvdaVan.MobileSnapSHOT.ConfigurationFilesLoader.TcpInteraction_Instance.logOffServer(); // inform server to close this client connected, and close the client-side socket


        }
        Application.Quit();
    }

    /// <summary>
    /// Only stores the values; the percentage helpers read Screen directly, not these fields.
    /// </summary>
    public static void SetScreenSize(int width, int height)
    {
        screenWidth = width;
        screenHeight = height;
    }

    /// <summary>
    /// Gets the screen width in percentage
    /// </summary>
    /// <returns>The screen width percentage.</returns>
    /// <param name="percentage">Percentage value.</param>
    public static int GetScreenWidthPercentage(float percentage)
    {
        return (int)(Screen.width * percentage);
    }

    /// <summary>
    /// Gets the screen height in percentage
    /// </summary>
    /// <returns>The screen height percentage.</returns>
    /// <param name="percentage">Percentage value.</param>
    public static int GetScreenHeightPercentage(float percentage)
    {
        return (int)(Screen.height * percentage);
    }

    public static Vector3 ParseVector3(string rString)
    {
        // Expects a string like "(x,y,z)": the first and last characters are removed without
        // checking. Values are parsed with the invariant culture, whose decimal separator is '.'.
        string[] components = rString.Substring(1, rString.Length - 2).Split(',');
        float x = float.Parse(components[0], CultureInfo.InvariantCulture);
        float y = float.Parse(components[1], CultureInfo.InvariantCulture);
        float z = float.Parse(components[2], CultureInfo.InvariantCulture);
        return new Vector3(x, y, z);
    }

    //This function returns a normalized value. This function
    //breaks down as follows: It takes a value that has a given range from zero to X and returns
    //a proportional value from zero to Y, zero to Y/2 for black, zero to Y/2 for blue. The
    //minimum value is always zero, but the max value is a function of the argument.
    public static float GetNormalizeValue(float rangeMax, float valMax, float val)
    {
        //Get the ratio to convert the true value to a 0 to 100 value
        float ratioX = 100.0f / rangeMax;

        //Convert
        float trueValConv = val * ratioX;

        //Get the meat, convert the 0 to 100 value to a normalized value
        float valMaxDiv100 = valMax * (1.0f / 100.0f);
        float trueValNormalized = trueValConv * valMaxDiv100;

        //Divide the value, so it fits within two planes. Negative and 0 to max.
        float normalized = trueValNormalized * 0.5f;

        //Return the value.
        return normalized;
    }

    /// <summary>
    /// Moves up to the next multiple; a number that is already one stays: 10 with multiple 5
    /// gives 10. Inputs below 1 are treated as 1, so they give multiple.
    /// </summary>
    public static int RoundUp(int toRound, int multiple)
    {

        if (toRound < 1) { toRound = 1; } //Takes care of the default of -1 that returns an error on the
        //build platform.

        return toRound % multiple == 0 ? toRound : multiple - toRound % multiple + toRound;
    }

    /// <summary>
    /// Inputs below multiple are raised to it first, so the result is never less than multiple: 3
    /// with multiple 5 gives 5.
    /// </summary>
    public static int RoundDown(int toRound, int multiple)
    {
        if (toRound < multiple) { toRound = multiple; }

        return toRound - toRound % multiple;
    }

    /// <summary>
    /// Caculate length of a vector
    /// </summary>
    /// <param name="v3"></param>
    /// <returns></returns>
    public static float Vector3Length(Vector3 v3)
    {
        return Mathf.Sqrt(v3.x * v3.x + v3.y * v3.y + v3.z * v3.z);
    }

    /// <summary>
    /// Caculate inverse length(1/length) of a vector.
    /// </summary>
    /// <param name="v3"></param>
    /// <returns></returns>
    public static float InverseVector3Length(Vector3 v3)
    {
        // A zero vector gives infinity.
        return 1.0f / (Vector3Length(v3));
    }

    /// <summary>
    /// Distance between two vector
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 vec = new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        return Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y + vec.z * vec.z);
    }

    /// <summary>
    /// Caculate dot between camera direction and other position of game object.
    /// </summary>
    /// <returns>
    /// If direction and position is same, return 1.0f.
    /// If direction and position is back to back, return -1.0f.
    /// </returns>
    public static float IsBehindPosition(Vector3 direction, Vector3 position)
    {
        // magitude value has no sense
        direction *= InverseVector3Length(direction);
        position *= InverseVector3Length(position);

        return Vector3.Dot(direction, position);
    }

    public static string ASCIIReplaceCharacter(string text, byte replaceValue, byte newValue)
    {
        // Characters outside ASCII are encoded as '?' first, so they are lost before the
        // replacement.
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);

        for (int i = 0; i < bytes.Length; i++)
        {
            if (bytes[i] == replaceValue)
            {
                bytes[i] = newValue;
            }

        }

        return System.Text.Encoding.UTF8.GetString(bytes);


    }
}
