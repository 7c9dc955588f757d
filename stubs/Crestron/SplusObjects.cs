// Stand-in for the Crestron processor's S+ runtime (Crestron.Logos.SplusObjects): only the members that the
// compiled modules call, and the few that a host (the example, the tests) needs to set inputs and hear outputs.
// Handlers run on the caller's thread. Outputs keep their value and tell the host of each change; a serial
// output, like a serial signal, tells of every update.
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    /// <summary>
    /// Imitates the S+ runtime types the modules touch. Each input keeps its value, and when a
    /// host's SetValue changes it, the input runs its registered handlers in list order with a
    /// SignalEventArgs of its number and array base. Each output passes a changed value to its
    /// owner, whose OutputChanged event hands it to the host. Digital levels become 0 or 1, and a
    /// repeated digital or analog value raises nothing, while string inputs run their handlers on
    /// every set. Strings with a positive maxLength are cut to it. InOutArray keeps an unused slot
    /// 0, so indexes run from 1 to Count.
    /// </summary>
    public enum CrestronStringEncoding
    {
        eEncodingASCII
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public class SignalEventArgs : EventArgs
    {
        public SignalEventArgs(uint number, uint arrayBase)
        {
            Number = number;
            ArrayBase = arrayBase;
        }

        public uint Number { get; }

        public uint ArrayBase { get; }
    }

    public class InputChangeHandlerWrapper
    {
        private readonly Func<object, object> handler;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool option)
        {
            this.handler = handler;
        }

        internal static void RunAll(List<InputChangeHandlerWrapper> handlers, SignalEventArgs args)
        {
            foreach (InputChangeHandlerWrapper wrapper in handlers)
            {
                wrapper.handler(args);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool isNvram, bool isArray)
        {
        }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner)
        {
        }

        public void PopulateCustomAttributeList(bool value)
        {
        }
    }

    public abstract class SplusObject
    {
        public Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        public Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        public Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        public Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        public Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        public Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        public Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();
        public SplusStructureBase NVRAM;

        private readonly string instanceName;

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding)
        {
            this.instanceName = instanceName;
        }

        /// <summary>
        /// Raised with the output and its new value each time an output changes.
        /// </summary>
        public event Action<object, object> OutputChanged;

        public virtual void LogosSplusInitialize()
        {
        }

        public virtual void LogosSimplSharpInitialize()
        {
        }

        public virtual object FunctionMain(object obj)
        {
            return obj;
        }

        internal void ReportOutput(object output, object value)
        {
            OutputChanged?.Invoke(output, value);
        }

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args)
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode()
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusFunctionMainStartCode()
        {
            return new SplusExecutionContext();
        }

        protected void ObjectCatchHandler(Exception e)
        {
            Console.WriteLine("Error in S+ module {0}: {1}", instanceName, e);
        }

        protected void ObjectFinallyHandler(SignalEventArgs args)
        {
        }

        protected void ObjectFinallyHandler()
        {
        }
    }

    public class InOutArray<T>
    {
        private readonly T[] items;

        public InOutArray(int size, SplusObject owner)
        {
            items = new T[size + 1];
        }

        public int Count => items.Length - 1;

        public T this[uint index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }
    }

    public class CrestronString
    {
        private readonly int maxLength;
        private string text = "";

        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject owner)
        {
            this.maxLength = maxLength;
        }

        public static implicit operator CrestronString(string text)
        {
            CrestronString value = new CrestronString(CrestronStringEncoding.eEncodingASCII, 0, null);
            value.SetText(text);
            return value;
        }

        public SimplSharpString ToSimplSharpString()
        {
            return new SimplSharpString(text);
        }

        public override string ToString()
        {
            return text;
        }

        protected void SetText(string value)
        {
            value = value ?? "";
            text = maxLength > 0 && value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }
    }

    public class DigitalInput
    {
        private readonly uint number;
        private readonly uint arrayBase;

        public DigitalInput(uint number, SplusObject owner) : this(number, 0, owner)
        {
        }

        public DigitalInput(uint number, uint arrayBase, SplusObject owner)
        {
            this.number = number;
            this.arrayBase = arrayBase;
        }

        public List<InputChangeHandlerWrapper> OnDigitalPush { get; } = new List<InputChangeHandlerWrapper>();

        public List<InputChangeHandlerWrapper> OnDigitalRelease { get; } = new List<InputChangeHandlerWrapper>();

        public List<InputChangeHandlerWrapper> OnDigitalChange { get; } = new List<InputChangeHandlerWrapper>();

        public ushort Value { get; private set; }

        public void SetValue(ushort value)
        {
            ushort level = (ushort)(value != 0 ? 1 : 0);
            if (level == Value)
            {
                return;
            }
            Value = level;
            SignalEventArgs args = new SignalEventArgs(number, arrayBase);
            InputChangeHandlerWrapper.RunAll(level == 1 ? OnDigitalPush : OnDigitalRelease, args);
            InputChangeHandlerWrapper.RunAll(OnDigitalChange, args);
        }
    }

    public class AnalogInput
    {
        private readonly uint number;

        public AnalogInput(uint number, SplusObject owner)
        {
            this.number = number;
        }

        public List<InputChangeHandlerWrapper> OnAnalogChange { get; } = new List<InputChangeHandlerWrapper>();

        public ushort UshortValue { get; private set; }

        public void SetValue(ushort value)
        {
            if (value == UshortValue)
            {
                return;
            }
            UshortValue = value;
            InputChangeHandlerWrapper.RunAll(OnAnalogChange, new SignalEventArgs(number, 0));
        }
    }

    public class StringInput : CrestronString
    {
        private readonly uint number;

        public StringInput(uint number, int size, SplusObject owner) : base(CrestronStringEncoding.eEncodingASCII, size, owner)
        {
            this.number = number;
        }

        public List<InputChangeHandlerWrapper> OnSerialChange { get; } = new List<InputChangeHandlerWrapper>();

        public void SetValue(string value)
        {
            SetText(value);
            InputChangeHandlerWrapper.RunAll(OnSerialChange, new SignalEventArgs(number, 0));
        }
    }

    public class UShortParameter
    {
        public UShortParameter(uint number, SplusObject owner)
        {
        }

        public ushort Value { get; set; }
    }

    public class StringParameter : CrestronString
    {
        public StringParameter(uint number, SplusObject owner) : base(CrestronStringEncoding.eEncodingASCII, 0, owner)
        {
        }

        public void SetValue(string value)
        {
            SetText(value);
        }
    }

    public class DigitalOutput
    {
        private readonly SplusObject owner;
        private ushort value;

        public DigitalOutput(uint number, SplusObject owner)
        {
            this.owner = owner;
        }

        public ushort Value
        {
            get { return value; }
            set
            {
                ushort level = (ushort)(value != 0 ? 1 : 0);
                if (level != this.value)
                {
                    this.value = level;
                    owner.ReportOutput(this, level);
                }
            }
        }
    }

    public class AnalogOutput
    {
        private readonly SplusObject owner;
        private ushort value;

        public AnalogOutput(uint number, SplusObject owner)
        {
            this.owner = owner;
        }

        public ushort Value
        {
            get { return value; }
            set
            {
                if (value != this.value)
                {
                    this.value = value;
                    owner.ReportOutput(this, value);
                }
            }
        }
    }

    public class StringOutput
    {
        private readonly SplusObject owner;

        public StringOutput(uint number, SplusObject owner)
        {
            this.owner = owner;
        }

        public string Value { get; private set; } = "";

        public void UpdateValue(CrestronString value)
        {
            Value = value.ToString();
            owner.ReportOutput(this, Value);
        }
    }
}
