/*
 * Drives a connection flag and a string output from a digital trigger and an analog status input.
 * A push on HTTP_GET sets X to 1 and raises HTTP_CONN. Each later HTTP_STATUS change does one of
 * two things: at value 2 it copies the HTTP_CODE$ parameter to TO_HTTP$ and drops HTTP_CONN
 * through HTTP_START and HTTP_ERR, and at any other value it adds one to X. When X reaches exactly
 * 10, HTTP_CONN is dropped as well. X is the only state the two handlers share, and
 * LogosSplusInitialize must run first because it creates every signal and attaches both handlers.
 */
using System;
using Crestron;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_HTTPAPI
{
    public class UserModuleClass_HTTPAPI : Crestron.Logos.SplusObjects.SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        public UserModuleClass_HTTPAPI(string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType) : base(InstanceName, ReferenceID, nEncodingType) { }
        /// <summary>
        /// Wraps CEvent so that each bool result comes back as the integer 1 or 0.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() { }
            public void Close() { base.Close(); }
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait(int timeOutInMs) { return base.Wait(timeOutInMs) ? 1 : 0; }
        }
        /// <summary>
        /// Wraps CMutex in the same way, returning 1 or 0 from WaitForMutex.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() { }
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        /// <summary>
        /// Returns 1 when obj is null and 0 otherwise.
        /// </summary>
        public int IsNull(object obj)
        {
            return (obj == null) ? 1 : 0;
        }

[Crestron.Logos.SplusObjects.SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : Crestron.Logos.SplusObjects.SplusStructureBase
{

    public SplusNVRAM( Crestron.Logos.SplusObjects.SplusObject __caller__ ) : base( __caller__ ) {}
    
    
};

/// <summary>
/// Indices under which LogosSplusInitialize creates each signal or parameter and enters it in its
/// list; the string parameter uses 10 and every other signal uses 0.
/// </summary>
private const uint HTTP_GET__DigitalInput__ = 0;
private const uint HTTP_STATUS__AnalogSerialInput__ = 0;
private const uint HTTP_CODE__DOLLAR____Parameter__ = 10;
private const uint HTTP_CONN__DigitalOutput__ = 0;
private const uint TO_HTTP__DOLLAR____AnalogSerialOutput__ = 0;
Crestron.Logos.SplusObjects.DigitalInput HTTP_GET;
Crestron.Logos.SplusObjects.AnalogInput HTTP_STATUS;
Crestron.Logos.SplusObjects.StringParameter HTTP_CODE__DOLLAR__;
Crestron.Logos.SplusObjects.DigitalOutput HTTP_CONN;
Crestron.Logos.SplusObjects.StringOutput TO_HTTP__DOLLAR__;
/// <summary>
/// Counts HTTP_STATUS changes other than 2. A push resets it to 1 and nothing else lowers it, so
/// after a push nine such changes bring it to 10; from its starting value of 0, ten are needed.
/// </summary>
ushort X = 0;
private UserModuleClass_HTTPAPI.SplusNVRAM _SplusNVRAM = null;

private  void HTTP_ERR (  SplusExecutionContext __context__ )
    { 
    __context__.SourceCodeLine = 73;
    HTTP_CONN  .Value = (uint) ( 0 ) ; 
    
    }
    
private  void HTTP_START (  SplusExecutionContext __context__ )
    { 
    __context__.SourceCodeLine = 79;
    // Sends the fixed parameter text out on TO_HTTP$ before HTTP_ERR clears the connection flag,
    // so a status of 2 both emits the text and ends the connection.
    TO_HTTP__DOLLAR__  .UpdateValue ( HTTP_CODE__DOLLAR__  ) ; 
    __context__.SourceCodeLine = 81;
    HTTP_ERR (  __context__  ) ; 
    
    }
    
object HTTP_GET_OnPush_0 ( Object __EventInfo__ )
    {
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
        {
        // Each event gets its own execution context; any exception goes to ObjectCatchHandler, and
        // ObjectFinallyHandler then runs with the same event arguments.
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 93;
        X = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 94;
        HTTP_CONN  .Value = (uint) ( 1 ) ; 
        
        }
        
        catch ( System.Exception __splus_exception__ )
        {
            this.ObjectCatchHandler(__splus_exception__);
        }
        
        finally
        {
            this.ObjectFinallyHandler(__SignalEventArg__);
        }
    return this;
    
}

object HTTP_STATUS_OnChange_1 ( Object __EventInfo__ )
    {
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 100;
        // Only the value 2 leads to HTTP_START, and that branch leaves X unchanged.
        if ( Functions.TestForTrue ( Functions.BoolToInt (  HTTP_STATUS  .UshortValue == 2 )) ) 
            {
            __context__.SourceCodeLine = 101;
            HTTP_START (  __context__  ) ; 
            }
        
        else
            {
            __context__.SourceCodeLine = 103;
            // The ushort cast makes 65535 wrap to 0.
            X = (ushort) ( X + 1 ) ; 
            }
        
        __context__.SourceCodeLine = 105;
        // The test is for equality, so the flag is cleared once when X hits 10; later changes
        // other than 2 carry X past 10 without clearing it again until a new push sets X back to
        // 1.
        if ( Functions.TestForTrue ( Functions.BoolToInt (  X == 10 )) ) 
            {
            __context__.SourceCodeLine = 107;
            HTTP_ERR (  __context__  ) ; 
            }
        
        
        }
        
        catch ( System.Exception __splus_exception__ )
        {
            this.ObjectCatchHandler(__splus_exception__);
        }
        
        finally
        {
            this.ObjectFinallyHandler(__SignalEventArg__);
        }
    return this;
    
}

public override void LogosSplusInitialize()
{
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = (__socketinfo__).ResolveHostName;
    
    _SplusNVRAM = new UserModuleClass_HTTPAPI.SplusNVRAM( this );
    
    HTTP_GET = new Crestron.Logos.SplusObjects.DigitalInput( HTTP_GET__DigitalInput__, this );
    m_DigitalInputList.Add( HTTP_GET__DigitalInput__, HTTP_GET );
    
    HTTP_CONN = new Crestron.Logos.SplusObjects.DigitalOutput( HTTP_CONN__DigitalOutput__, this );
    m_DigitalOutputList.Add( HTTP_CONN__DigitalOutput__, HTTP_CONN );
    
    HTTP_STATUS = new Crestron.Logos.SplusObjects.AnalogInput( HTTP_STATUS__AnalogSerialInput__, this );
    m_AnalogInputList.Add( HTTP_STATUS__AnalogSerialInput__, HTTP_STATUS );
    
    TO_HTTP__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TO_HTTP__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( TO_HTTP__DOLLAR____AnalogSerialOutput__, TO_HTTP__DOLLAR__ );
    
    HTTP_CODE__DOLLAR__ = new Crestron.Logos.SplusObjects.StringParameter( HTTP_CODE__DOLLAR____Parameter__, this );
    m_ParameterList.Add( HTTP_CODE__DOLLAR____Parameter__, HTTP_CODE__DOLLAR__ );
    
    // Both handlers are attached only after every signal they read or write has been created.
    HTTP_GET.OnDigitalPush.Add( new InputChangeHandlerWrapper( HTTP_GET_OnPush_0, false ) );
    HTTP_STATUS.OnAnalogChange.Add( new InputChangeHandlerWrapper( HTTP_STATUS_OnChange_1, false ) );
    
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

public override void LogosSimplSharpInitialize()
{
    
    
}

}
}
