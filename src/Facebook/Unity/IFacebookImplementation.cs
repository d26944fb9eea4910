namespace Facebook.Unity
{
    using System;

    /// <summary>
    /// Delegate used for tracking if Unity has shown when Hide was called.
    /// </summary>
    /// <param name="isUnityShown"><c>True <c> if Unity is shown, otherwise 
    /// <c> False <c> </param>
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>
    /// Platforms the SDK can run on.
    /// </summary>
    public enum FacebookUnityPlatform
    {
        /// <summary>
        /// Unknown covers any platform not listed below.
        /// </summary>
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer
    }
}
