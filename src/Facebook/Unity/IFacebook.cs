namespace Facebook.Unity
{
    /// <summary>
    /// This delegate is used to receive the result of a call to a FB.API method.
    /// </summary>
    /// <param name="result">The result of the call to FB.API</param>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// HTTP Methods used when calling FB.API.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// HTTP GET.
        /// </summary>
        GET,

        /// <summary>
        /// HTTP POST.
        /// </summary>
        POST,

        /// <summary>
        /// HTTP DELETE.
        /// </summary>
        DELETE,
    }
}
