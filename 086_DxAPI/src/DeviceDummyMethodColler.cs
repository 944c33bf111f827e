/*
 * Binds a device-list delegate to one stored request, so the delegate can later run on any device
 * collection with a single argument.
 */
using System.Collections.Generic;

internal class DeviceDummyMethodColler<Request, Response>
{
    public DxAPI.Project.DeviceListMethod2<Request, Response> method;
    public Request request;

    public Response Call(IEnumerable<NreAPI.Device> collection)
    {
        return method(collection, request);
    }

    public DeviceDummyMethodColler()
    {
    }
}
