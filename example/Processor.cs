/*
 * Drives one SIMPL+ user module, picked by kind, from code. The constructor creates the module and
 * hooks its output changes. Start must run before Set, Get or any output change: it initialises
 * the module, registers every field of the module by its SIMPL name, applies the NAME=VALUE
 * parameters, then runs the module's main. Set and Get look a name up in that registry and act by
 * the signal's type. Output changes are passed on by name through the reverse map that Start
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using UserModule_BLUOS_MEDIA_PLAYER_V1_1_0;
using UserModule_BLUOS_PLAYER_GROUPING_V1_1_0;
using UserModule_HELPER_CHECKLIST;

namespace Example
{
    /// <summary>
    /// Does the processor's part for one module: starts it in the processor's order, sets its inputs by their
    /// SIMPL names (NAME, NAME[i], # for __POUND__, $ for __DOLLAR__) and tells of each output change by name.
    /// </summary>
    public class Processor
    {
        private readonly SplusObject module;
        private readonly IEnumerable<string> parameters;
        /// <summary>
        /// Every field of the module, keyed by SIMPL name; an array field adds one entry per
        /// element, NAME[1] to NAME[Count]. It stays empty until Start, so Set and Get throw
        /// ArgumentException before that.
        /// </summary>
        private readonly Dictionary<string, object> signals = new Dictionary<string, object>();
        /// <summary>
        /// Maps an output object back to its name, because the module's event passes the object and
        /// OutputChanged reports the name.
        /// </summary>
        private readonly Dictionary<object, string> outputNames = new Dictionary<object, string>();

        public Processor(string kind, IEnumerable<string> parameters)
        {
            module = CreateModule(kind);
            this.parameters = parameters;
            // outputNames[output] throws KeyNotFoundException for an output that Start has not
            // registered, so outputs must not change before Start.
            module.OutputChanged += (output, value) => OutputChanged?.Invoke(outputNames[output], value);
        }

        /// <summary>
        /// Raised with the output's name and its new value.
        /// </summary>
        public event Action<string, object> OutputChanged;

        public void Start()
        {
            module.LogosSplusInitialize();
            // Fields are read after LogosSplusInitialize, so whatever they hold at that point is
            // registered. A field that holds null is still stored under its name, but it matches
            // no case in Set or Get. For example, a field named VOL__POUND__ is registered as
            // VOL#.
            foreach (FieldInfo field in module.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                AddSignal(field.Name.Replace("__POUND__", "#").Replace("__DOLLAR__", "$"), field.GetValue(module));
            }
            foreach (string parameter in parameters)
            {
                // equals > 0 requires a non-empty name: "=5" and "ZONE" (IndexOf gives -1) look up
                // nothing and reach the ArgumentException below. "ZONE=2" splits into the name
                // ZONE and the value "2".
                int equals = parameter.IndexOf('=');
                object signal = equals > 0 ? Find(parameter.Substring(0, equals)) : null;
                string value = parameter.Substring(equals + 1);
                // Only UShortParameter and StringParameter fields can be set this way; a name that
                // refers to an input or output also throws.
                if (signal is UShortParameter number)
                {
                    number.Value = ParseNumber(value);
                }
                else if (signal is StringParameter text)
                {
                    text.SetValue(value);
                }
                else
                {
                    throw new ArgumentException("no parameter " + parameter);
                }
            }
            // The parameters are already in place when these two calls run, so FunctionMain starts
            // with them.
            module.LogosSimplSharpInitialize();
            module.FunctionMain(null);
        }

        /// <summary>
        /// Sets the named input, running its handlers on this thread.
        /// </summary>
        public void Set(string name, string value)
        {
            // Find gives null for an unknown name, and null matches no type pattern, so the
            // default case throws. A digital input takes any value from 0 to 65535, not only 0 or
            // 1.
            switch (Find(name))
            {
                case DigitalInput digital:
                    digital.SetValue(ParseNumber(value));
                    break;
                case AnalogInput analog:
                    analog.SetValue(ParseNumber(value));
                    break;
                case StringInput serial:
                    serial.SetValue(value);
                    break;
                default:
                    throw new ArgumentException("no input " + name);
            }
        }

        /// <summary>
        /// The named output's value.
        /// </summary>
        public object Get(string name)
        {
            // Returns the signal's Value boxed as object, so callers get whatever type that
            // output's Value has.
            switch (Find(name))
            {
                case DigitalOutput digital:
                    return digital.Value;
                case AnalogOutput analog:
                    return analog.Value;
                case StringOutput serial:
                    return serial.Value;
                default:
                    throw new ArgumentException("no output " + name);
            }
        }

        private static SplusObject CreateModule(string kind)
        {
            switch (kind)
            {
                case "checklist":
                    return new UserModuleClass_HELPER_CHECKLIST("checklist", "1", CrestronStringEncoding.eEncodingASCII);
                case "player":
                    return new UserModuleClass_BLUOS_MEDIA_PLAYER_V1_1_0("player", "1", CrestronStringEncoding.eEncodingASCII);
                case "grouping":
                    return new UserModuleClass_BLUOS_PLAYER_GROUPING_V1_1_0("grouping", "1", CrestronStringEncoding.eEncodingASCII);
                default:
                    throw new ArgumentException("no module " + kind + "; use checklist, player or grouping");
            }
        }

        private static ushort ParseNumber(string value)
        {
            // "-1", "70000", "1.5" and "" all fail TryParse and throw ArgumentException, which
            // callers report as an error.
            if (!ushort.TryParse(value, out ushort number))
            {
                throw new ArgumentException("not a number from 0 to 65535: " + value);
            }
            return number;
        }

        private object Find(string name)
        {
            return signals.TryGetValue(name, out object signal) ? signal : null;
        }

        private void AddSignal(string name, object signal)
        {
            Type type = signal?.GetType();
            // An InOutArray is expanded recursively, so nested arrays yield names such as
            // NAME[2][1]. The indexer is called with a uint from 1 to Count inclusive, so Count 3
            // gives NAME[1], NAME[2] and NAME[3].
            if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(InOutArray<>))
            {
                PropertyInfo item = type.GetProperty("Item");
                int count = (int)type.GetProperty("Count").GetValue(signal);
                for (uint i = 1; i <= count; i++)
                {
                    AddSignal(name + "[" + i + "]", item.GetValue(signal, new object[] { i }));
                }
                return;
            }
            // Outputs are also entered in the reverse map. A later field or element with the same
            // name replaces the earlier entry in signals.
            if (signal is DigitalOutput || signal is AnalogOutput || signal is StringOutput)
            {
                outputNames[signal] = name;
            }
            signals[name] = signal;
        }
    }
}
