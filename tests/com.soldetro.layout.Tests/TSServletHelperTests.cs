/*
 * Builds request bodies with Java object serialization and feeds them to a servlet helper along
 * with a stub server. fetchGraphData reads the body. The first test checks that the service name
 * reaches the server and the input string the helper. The second checks that a body starting with
 * an object of another class fails with InvalidClassException.
 */
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.service.server;
using Xunit;

// The servlet side reads the request body as the servlet proxy writes it: a service name object,
// then the service input string.
public class TSServletHelperTests
{
    /// <summary>
    /// Stub server that only stores the service name the helper sets, so the test can read it back.
    /// </summary>
    private sealed class Server : TSServletServiceServerInterface
    {
        internal TSServiceName name;
        public TSServiceName getServiceName() => name;
        public void setServiceName(TSServiceName tssn) { name = tssn; }
    }

    /// <summary>
    /// Writes the two objects in order into one byte array and returns a stream over it.
    /// </summary>
    private static java.io.InputStream Request(object first, string second)
    {
        java.io.ByteArrayOutputStream body = new java.io.ByteArrayOutputStream();
        java.io.ObjectOutputStream output = new java.io.ObjectOutputStream(body);
        output.writeObject(first);
        output.writeObject(second);
        // Flushing pushes the object stream's buffered data into body before toByteArray reads it.
        output.flush();
        return new java.io.ByteArrayInputStream(body.toByteArray());
    }

    [Fact]
    public void TheProxysRequestGivesTheServiceNameAndInput()
    {
        Server server = new Server();
        TSServletHelper helper = new TSServletHelper(server, Request(new SynoFenServiceName(), "<input/>"), new java.io.ByteArrayOutputStream());

        helper.fetchGraphData();

        Assert.IsType<SynoFenServiceName>(server.name);
        Assert.Equal("<input/>", helper.getServiceData());
    }

    [Fact]
    public void ARequestStartingWithAnotherClassIsRefusedWhileReading()
    {
        // An ArrayList is written where the service name object belongs.
        TSServletHelper helper = new TSServletHelper(new Server(), Request(new java.util.ArrayList(), "<input/>"), new java.io.ByteArrayOutputStream());

        Assert.Throws<java.io.InvalidClassException>(() => helper.fetchGraphData());
    }
}
