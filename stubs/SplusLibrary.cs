// Stand-in for the part of the SIMPL+ library (namespace Crestron.Logos.SplusLibrary) that the
// module calls: its signals, strings, arrays and functions. It is not Crestron's code: it is
// written from the module's calls. The host drives an input with Drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusLibrary
{
    public class DigitalInput
    {
        readonly int arrayIndex;
        ushort value;

        public DigitalInput(uint index, SplusObject owner)
        {
        }

        public DigitalInput(uint index, uint arrayBase, SplusObject owner)
        {
            arrayIndex = (int)(index - arrayBase) + 1;
        }

        public List<InputChangeHandlerWrapper> OnDigitalPush { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>A change from 0 to non-zero is a push.</summary>
        public void Drive(ushort newValue)
        {
            bool push = value == 0 && newValue != 0;
            value = newValue;
            if (push)
                OnDigitalPush.ForEach(handler => handler.Invoke(arrayIndex));
        }
    }

    public class AnalogInput
    {
        public AnalogInput(uint index, SplusObject owner)
        {
        }

        public ushort UshortValue { get; private set; }

        public List<InputChangeHandlerWrapper> OnAnalogChange { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>Every drive raises OnAnalogChange, even with the same value.</summary>
        public void Drive(ushort newValue)
        {
            UshortValue = newValue;
            OnAnalogChange.ForEach(handler => handler.Invoke(0));
        }
    }

    public class BufferInput : CrestronString
    {
        readonly int arrayIndex;

        public BufferInput(uint index, uint arrayBase, int size, SplusObject owner)
            : base(CrestronStringEncoding.eEncodingANSI, size, owner)
        {
            arrayIndex = (int)(index - arrayBase) + 1;
        }

        public List<InputChangeHandlerWrapper> OnSerialChange { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>The data is appended to what the buffer holds, up to its size.</summary>
        public void Drive(string data)
        {
            UpdateValue(this + data);
            OnSerialChange.ForEach(handler => handler.Invoke(arrayIndex));
        }
    }

    /// <summary>Digital and analog outputs: the host hears of each change of value.</summary>
    public class ValueOutput
    {
        readonly SplusObject owner;
        ushort value;

        protected ValueOutput(SplusObject owner)
        {
            this.owner = owner;
        }

        public ushort Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                owner.ReportOutput(this, value.ToString(CultureInfo.InvariantCulture));
            }
        }
    }

    public class DigitalOutput : ValueOutput
    {
        public DigitalOutput(uint index, SplusObject owner) : base(owner)
        {
        }
    }

    public class AnalogOutput : ValueOutput
    {
        public AnalogOutput(uint index, SplusObject owner) : base(owner)
        {
        }
    }

    /// <summary>The host hears of every update, even with the same text.</summary>
    public class StringOutput
    {
        readonly SplusObject owner;

        public StringOutput(uint index, SplusObject owner)
        {
            this.owner = owner;
        }

        public void UpdateValue(string value)
        {
            owner.ReportOutput(this, value);
        }

        public void UpdateValue(CrestronString value)
        {
            UpdateValue(value.ToString());
        }
    }

    /// <summary>A SIMPL+ STRING: it holds at most its size in characters.</summary>
    public class CrestronString
    {
        readonly int size;
        string value = "";

        public CrestronString(CrestronStringEncoding encoding, int size, SplusObject owner)
        {
            this.size = size;
        }

        public void UpdateValue(string newValue)
        {
            value = newValue.Length > size ? newValue.Substring(0, size) : newValue;
        }

        public override string ToString()
        {
            return value;
        }
    }

    /// <summary>A one-based array of signals.</summary>
    public class InOutArray<T> : IEnumerable<T>
    {
        readonly T[] elements;

        public InOutArray(int size, SplusObject owner)
        {
            elements = new T[size];
        }

        public T this[uint index]
        {
            get { return elements[index - 1]; }
            set { elements[index - 1] = value; }
        }

        public T this[int index]
        {
            get { return elements[index - 1]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)elements).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class Functions
    {
        public static string ItoA(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string Chr(int code)
        {
            return ((char)code).ToString();
        }

        public static int Length(CrestronString source)
        {
            return source.ToString().Length;
        }

        /// <summary>The one-based position of match in source, searched from start, or 0.</summary>
        public static int Find(string match, CrestronString source, int start)
        {
            return source.ToString().IndexOf(match, start - 1, StringComparison.Ordinal) + 1;
        }

        /// <summary>Cuts everything up to and including match from source and returns it; with
        /// no match it returns "" and leaves source whole.</summary>
        public static string Remove(string match, CrestronString source, int start)
        {
            int position = Find(match, source, start);
            if (position == 0)
                return "";
            string text = source.ToString();
            int end = position - 1 + match.Length;
            source.UpdateValue(text.Substring(end));
            return text.Substring(0, end);
        }

        /// <summary>The first run of digits, or 0 if there is none.</summary>
        public static int Atoi(CrestronString source)
        {
            Match digits = Regex.Match(source.ToString(), "[0-9]+");
            return digits.Success ? int.Parse(digits.Value, CultureInfo.InvariantCulture) : 0;
        }

        public static bool TestForTrue(int value)
        {
            return value != 0;
        }

        /// <summary>Waits the given hundredths of a second.</summary>
        public static void Delay(int hundredths)
        {
            Thread.Sleep(hundredths * 10);
        }

        /// <summary>Drives the output to 1 for the given hundredths of a second, then to 0.</summary>
        public static void Pulse(int hundredths, DigitalOutput output)
        {
            output.Value = 1;
            Delay(hundredths);
            output.Value = 0;
        }

        public static int GetLastModifiedArrayIndex(SignalEventArgs args)
        {
            return args.ArrayIndex;
        }
    }
}
