// Stand-in for the control processor's S+ runtime (the Crestron.* namespaces), which no package
// registry serves. It holds only the members that src/httpapi.cs and its host call: the host sets
// the inputs and the parameter, and each output tells the host when the module sets it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Crestron.SimplSharp
{
    /// <summary>
    /// This stub has no members, whereas the SIMPL# CCriticalSection offers Enter, Leave and
    /// TryEnter for locking.
    /// </summary>
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        private readonly AutoResetEvent _event = new AutoResetEvent(false);
        public void Close() { _event.Close(); }
        public bool Reset() { return _event.Reset(); }
        public bool Set() { return _event.Set(); }
        public bool Wait(int timeOutInMs) { return _event.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        private readonly Mutex _mutex = new Mutex();
        public void Close() { _mutex.Close(); }
        public void ReleaseMutex() { _mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return _mutex.WaitOne(); }
    }
}

namespace Crestron.Logos.SplusLibrary
{
    public class SplusExecutionContext
    {
        public int SourceCodeLine;
    }

    public static class Functions
    {
        public static bool TestForTrue(int value) { return value != 0; }
        public static int BoolToInt(bool value) { return value ? 1 : 0; }
    }
}

namespace Crestron.Logos.SplusObjects
{
    using Crestron.Logos.SplusLibrary;

    public enum CrestronStringEncoding
    {
        ASCII
    }

    public abstract class SplusObject
    {
        public Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        public Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        public Dictionary<uint, StringParameter> m_ParameterList = new Dictionary<uint, StringParameter>();
        public Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        public Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        public SplusStructureBase NVRAM;

        public SplusObject(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType) { }
        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();
        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }
        protected void ObjectCatchHandler(Exception e) { Console.Error.WriteLine(e); }
        protected void ObjectFinallyHandler(SignalEventArgs args) { }
    }

    public class SignalEventArgs : EventArgs
    {
    }

    public class InputChangeHandlerWrapper
    {
        private readonly Func<object, object> _handler;
        // The stand-in runs every handler at once on the caller's thread, so the flag is not used.
        public InputChangeHandlerWrapper(Func<object, object> handler, bool flag) { _handler = handler; }
        public void Run() { _handler(new SignalEventArgs()); }
    }

    public class DigitalInput
    {
        private uint _value;
        public List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
        public DigitalInput(uint number, SplusObject owner) { }

        public uint Value
        {
            get { return _value; }
            set
            {
                bool pushed = _value == 0 && value != 0;
                _value = value;
                if (pushed)
                {
                    OnDigitalPush.ForEach(h => h.Run());
                }
            }
        }
    }

    public class AnalogInput
    {
        private ushort _value;
        public List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();
        public AnalogInput(uint number, SplusObject owner) { }

        public ushort UshortValue
        {
            get { return _value; }
            set
            {
                _value = value;
                OnAnalogChange.ForEach(h => h.Run());
            }
        }
    }

    public class StringParameter
    {
        public string Value = "";
        public StringParameter(uint number, SplusObject owner) { }
    }

    public class DigitalOutput
    {
        private uint _value;
        public event Action<uint> OnChange;
        public DigitalOutput(uint number, SplusObject owner) { }

        public uint Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnChange?.Invoke(value);
            }
        }
    }

    public class StringOutput
    {
        public string Value = "";
        public event Action<string> OnChange;
        public StringOutput(uint number, SplusObject owner) { }

        public void UpdateValue(StringParameter parameter)
        {
            Value = parameter.Value;
            OnChange?.Invoke(Value);
        }
    }

    public class SocketInfo
    {
        public bool ResolveHostName;
        public SocketInfo(int count, SplusObject owner) { }
    }

    public static class InitialParametersClass
    {
        public static bool ResolveHostName;
    }

    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int id, bool first, bool second) { }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject caller) { }
        public void PopulateCustomAttributeList(bool value) { }
    }
}
