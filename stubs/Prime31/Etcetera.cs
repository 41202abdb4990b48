// Stand-in for Prime31's Etcetera plugin (EtceteraAndroid, EtceteraBinding): no native dialog is shown;
// each call records what was asked, so a host or test can read it. No permission is ever granted.
using System.Collections.Generic;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static string lastAlertTitle;
        public static string lastAlertMessage;
        public static string lastEmailSubject;
        public static string lastEmailBody;
        public static List<string> requestedPermissions = new List<string>();

        public static void showAlert(string title, string message, string positiveButton)
        {
            lastAlertTitle = title;
            lastAlertMessage = message;
        }

        public static bool checkSelfPermission(string permission) { return false; }

        // Android asks for a rationale once a request has been denied.
        public static bool shouldShowRequestPermissionRationale(string permission) { return requestedPermissions.Contains(permission); }

        public static void requestPermissions(string[] permissions, int requestCode) { requestedPermissions.AddRange(permissions); }

        public static void showEmailComposer(string to, string subject, string body, bool isHTML)
        {
            lastEmailSubject = subject;
            lastEmailBody = body;
        }
    }

    public static class EtceteraBinding
    {
        public static bool activityViewShown;

        public static void showActivityView() { activityViewShown = true; }

        public static void hideActivityView() { activityViewShown = false; }
    }
}
