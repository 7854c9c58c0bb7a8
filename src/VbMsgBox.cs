/*
 * Holds message-box option codes and a static Display entry point. In ButtonOptions, button sets
 * take 0 to 5, icons multiples of 16 and default-button choices multiples of 256, so one of each
 * can be added together; vbOKOnly and vbDefaultButton1 both equal 0.
 */
using UnityEngine;

using EvdaVan.MobileSnapSHOT;

public class VbMsgBox : MonoBehaviour
{
    static string message = "";

    public enum ButtonOptions
    {
        vbOKOnly = 0,
        vbOKCancel = 1,
        vbAbortRetryIgnore = 2,
        vbYesNoCancel = 3,
        vbYesNo = 4,
        vbRetryCancel = 5,
        vbCritical = 16,
        vbQuestion = 32,
        vbExclamation = 48,
        vbInformation = 64,
        vbDefaultButton1 = 0,
        vbDefaultButton2 = 256,
        vbDefaultButton3 = 512,
        vbDefaultButton4 = 768

    }

    const string appTitle = "Mobile SnapShot Development";
    const string okText = "OK";

    public static void Display(string message, VbMsgBox.ButtonOptions buttons = VbMsgBox.ButtonOptions.vbOKOnly)
    {
        try
        {
        }
        catch (System.Exception x)
        {
            // Any exception is logged as two error entries: the exception itself, then its stack
            // trace.
            Debug.LogError(x);
            Debug.LogError(x.StackTrace);
        }

    }



}
