namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result of a call to get a deferred app link from Facebook
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>The URL.</value>
        string Url
        {
            // URL of the deferred app link, if there is one.
            get;
        }

        /// <summary>
        /// Gets the target app URL.
        /// </summary>
        /// <value>The target URL.</value>
        string TargetUrl
        {
            get;
        }

        /// <summary>
        /// Gets the ref that was included in the target URL of the link.
        /// </summary>
        /// <value>The ref.</value>
        string Ref
        {
            // The ref part is taken from the target URL.
            get;
        }

        /// <summary>
        /// Gets the app links extras.
        /// </summary>
        /// <value>The extras.</value>
        IDictionary<string, object> Extras
        {
            // Any extra app link data, stored by key.
            get;
        }
    }
}
