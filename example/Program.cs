// Does the control processor's part: loads the module and joins it to a TCP client.
// Usage: dotnet run --project example -- HOST PORT REQUEST
using System;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Crestron.Logos.SplusObjects;
using UserModule_HTTPAPI;

class Program
{
    static void Main(string[] args)
    {
        var module = new UserModuleClass_HTTPAPI("HTTPAPI", "1", CrestronStringEncoding.ASCII);
        module.LogosSplusInitialize();
        module.LogosSimplSharpInitialize();
        // Parameter 10 holds the request, and Regex.Unescape turns escapes typed on the command
        // line into real characters, so "GET / HTTP/1.0\r\n\r\n" arrives with real CR LF pairs.
        module.m_ParameterList[10].Value = Regex.Unescape(args[2]);

        TcpClient client = null;
        AnalogInput status = module.m_AnalogInputList[0];
        DigitalOutput conn = module.m_DigitalOutputList[0];
        conn.OnChange += value => Console.WriteLine("HTTP_CONN " + value);
        // The module sends by setting string output 0. This handler writes to whichever client is
        // current, which is always connected by then because status 2 is set only after Connect
        // succeeds.
        module.m_StringOutputList[0].OnChange += text =>
        {
            Console.WriteLine("TO_HTTP$ " + text);
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            client.GetStream().Write(bytes, 0, bytes.Length);
        };

        // Going from 0 to 1 counts as a push, which raises HTTP_CONN to 1 and lets the loop start.
        module.m_DigitalInputList[0].Value = 1;
        // Each failed connect reports status 3, and after the ninth the module drops HTTP_CONN.
        // Status 2 sends the request and drops HTTP_CONN inside that setter, so one successful
        // round ends the loop.
        while (conn.Value == 1)
        {
            client = new TcpClient();
            try
            {
                client.Connect(args[0], int.Parse(args[1]));
            }
            catch (SocketException)
            {
                client.Close();
                status.UshortValue = 3;
                continue;
            }
            status.UshortValue = 2;
        }
        client.Close();
    }
}
