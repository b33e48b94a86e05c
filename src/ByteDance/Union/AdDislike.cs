using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// Wraps a Java dislike-dialog object and forwards calls through JNI.
    /// </summary>
    public sealed class AdDislike
    {
        /// Represents the Java's ByteDance.Union.AdDislike related functions.
        /// It is also the same class in the Java implementation.
        /// More details are available in the JavaDoc.
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        /// <summary>
        /// The listener is wrapped in a Java-side proxy so the dialog can call back into C#.
        /// </summary>
        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            DislikeInteractionCallback callback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}
