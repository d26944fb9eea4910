namespace Facebook.Unity
{
    /// <summary>
    /// Provides access to the result of a call to AccessToken.CurrentAccessToken.Refresh
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets the access token result.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken
        {
            // Holds the refreshed token once AccessToken.CurrentAccessToken.Refresh has completed.
            get;
        }
    }
}
