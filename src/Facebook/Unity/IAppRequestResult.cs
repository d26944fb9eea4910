namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides access to the result of an app request.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request id associated with the request.
        /// </summary>
        /// <value>The request identifier.</value>
        string RequestID
        {
            // Id for the request that was sent.
            get;
        }

        /// <summary>
        /// Gets the list of recipients returned (User may deselect people when performing the request).
        /// </summary>
        /// <value>To.</value>
        IEnumerable<string> To
        {
            // Only the people who were kept, because the user may deselect some recipients.
            get;
        }
    }
}
