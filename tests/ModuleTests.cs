/*
 * Drives the module through the stub's inputs, whose setters run handlers at once on the test
 * thread, and records each output change in order in _seen so tests can assert the exact sequence.
 * The constructor initializes the module, picks up the push input, status input and connection
 * output, sets the request parameter and subscribes before any test acts. xUnit builds a new
 * instance for each test, so no state carries over between tests.
 */
using System.Collections.Generic;
using System.Threading;
using Crestron.Logos.SplusObjects;
using UserModule_HTTPAPI;
using Xunit;

public class ModuleTests
{
    private readonly UserModuleClass_HTTPAPI _module = new UserModuleClass_HTTPAPI("HTTPAPI", "1", CrestronStringEncoding.ASCII);
    private readonly List<string> _seen = new List<string>();
    private readonly DigitalInput _get;
    private readonly AnalogInput _status;
    private readonly DigitalOutput _conn;

    public ModuleTests()
    {
        _module.LogosSplusInitialize();
        _module.LogosSimplSharpInitialize();
        _get = _module.m_DigitalInputList[0];
        _status = _module.m_AnalogInputList[0];
        _conn = _module.m_DigitalOutputList[0];
        _module.m_ParameterList[10].Value = "GET / HTTP/1.0\r\n\r\n";
        _conn.OnChange += v => _seen.Add("HTTP_CONN " + v);
        // Recording HTTP_CONN at send time proves the request goes out while the connection is
        // still high.
        _module.m_StringOutputList[0].OnChange += s => _seen.Add("TO_HTTP$ " + s + " while HTTP_CONN " + _conn.Value);
    }

    [Fact]
    public void PressRaisesConnAndReleaseDoesNothing()
    {
        _get.Value = 1;
        // The release adds nothing because the stub fires handlers only when the value goes from 0
        // to nonzero.
        _get.Value = 0;
        Assert.Equal(new[] { "HTTP_CONN 1" }, _seen);
    }

    [Fact]
    public void ConnectedSendsRequestWhileConnHighThenDropsIt()
    {
        _get.Value = 1;
        _status.UshortValue = 2;
        Assert.Equal(new[] { "HTTP_CONN 1", "TO_HTTP$ GET / HTTP/1.0\r\n\r\n while HTTP_CONN 1", "HTTP_CONN 0" }, _seen);
    }

    [Fact]
    public void NinthFailedStatusGivesUpAndPressStartsOver()
    {
        // Two rounds show that after giving up, a new press restarts the count: eight failures
        // keep HTTP_CONN at 1 and the ninth drops it to 0.
        for (int round = 0; round < 2; round++)
        {
            _get.Value = 1;
            // Without the release, the next round's set to 1 would not count as a push.
            _get.Value = 0;
            for (int i = 0; i < 8; i++)
            {
                _status.UshortValue = 3;
            }
            Assert.Equal(1u, _conn.Value);
            _status.UshortValue = 3;
            Assert.Equal(0u, _conn.Value);
        }
    }

    [Fact]
    public void HelpersWorkOnRealPrimitives()
    {
        Assert.Equal(1, _module.IsNull(null));
        Assert.Equal(0, _module.IsNull(_module));

        var ev = new UserModuleClass_HTTPAPI.__CEvent__();
        // The event is unset, so the wait times out and gives 0. After Set it gives 1.
        Assert.Equal(0, ev.Wait(10));
        ev.Set();
        Assert.Equal(1, ev.Wait(10));

        var mutex = new UserModuleClass_HTTPAPI.__CMutex__();
        Assert.Equal(1, mutex.WaitForMutex());
        int taken = 0;
        var other = new Thread(() => { taken = mutex.WaitForMutex(); mutex.ReleaseMutex(); });
        other.Start();
        // The other thread blocks while this thread owns the mutex, so Join(100) times out.
        Assert.False(other.Join(100));
        mutex.ReleaseMutex();
        Assert.True(other.Join(1000));
        Assert.Equal(1, taken);
    }
}
