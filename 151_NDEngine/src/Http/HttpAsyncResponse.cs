using System;
using System.Collections.Generic;

namespace NDEngine.Http
{
    /// <summary>
    /// delegate for async requests responses
    /// </summary>
    /// <param name="asyncResult"></param>
    /// <param name="result"></param>
    /// <param name="request"></param>
    public delegate void HttpAsyncResponse(AsyncResult asyncResult, Dictionary<String, String> result, BaseRequest request, Boolean dummyResponse = false);
}
