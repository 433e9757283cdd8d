/*
 * Declares token and account access: an access token, the email both directly and through a status
 * callback, an ID token for a server client id, and a rationale.
 */
using GooglePlayGames.BasicApi;
using System;

namespace GooglePlayGames
{
    internal interface TokenClient {
        string GetAccessToken();
        string GetEmail();
        void GetEmail(Action<CommonStatusCodes, string> callback);
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);
        void SetRationale(string rationale);
    }
}
