// Stand-in for the part of the SIMPL+ runtime (namespace Crestron.Logos.SplusObjects) that the
// module calls. It is not Crestron's code: it is written from the module's calls. A handler runs
// at once, on the thread that drives its input, so a Delay in a handler holds that thread. Every
// output reports to the host through OutputChanged.
using System;
using System.Collections.Generic;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public abstract class SplusObject
    {
        protected readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected readonly Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected readonly Dictionary<uint, BufferInput> m_StringInputList = new Dictionary<uint, BufferInput>();
        protected SplusStructureBase NVRAM;

        protected SplusObject(string instanceName, string referenceID, CrestronStringEncoding encoding)
        {
        }

        /// <summary>Raised with the output and its new value: a digital or analog output when
        /// its value changes, a string output at every update.</summary>
        public event Action<object, string> OutputChanged;

        internal void ReportOutput(object output, string value)
        {
            OutputChanged?.Invoke(output, value);
        }

        public abstract void LogosSplusInitialize();

        public virtual void LogosSimplSharpInitialize()
        {
        }

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args)
        {
            return new SplusExecutionContext();
        }

        protected void ObjectCatchHandler(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }

        protected void ObjectFinallyHandler(SignalEventArgs args)
        {
        }

        protected CrestronStringEncoding ToSIMPLRuntimeEncoding(CrestronStringEncoding encoding)
        {
            return encoding;
        }
    }

    public class SplusExecutionContext
    {
    }

    /// <summary>What a handler gets: the one-based element of the array whose input fired, or 0
    /// for an input that is not in an array.</summary>
    public class SignalEventArgs
    {
        internal SignalEventArgs(int arrayIndex)
        {
            ArrayIndex = arrayIndex;
        }

        internal int ArrayIndex { get; }
    }

    public class InputChangeHandlerWrapper
    {
        readonly Func<object, object> handler;

        /// <summary>The module always passes false as the second argument; it changes nothing
        /// here.</summary>
        public InputChangeHandlerWrapper(Func<object, object> handler, bool option)
        {
            this.handler = handler;
        }

        internal void Invoke(int arrayIndex)
        {
            handler(new SignalEventArgs(arrayIndex));
        }
    }

    /// <summary>Base of the module's non-volatile structure. The module's structure has no
    /// members, so there is nothing to collect or keep.</summary>
    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner)
        {
        }

        public void PopulateCustomAttributeList(bool value)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int first, bool second, bool third)
        {
        }
    }
}
