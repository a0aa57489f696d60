// Does the SIMPL program's part: loads the module, wires TO_LIVECORE and FROM_LIVECORE to the
// LiveCore stand-in, drives the module's inputs from typed lines and prints its outputs.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp;
using LiveCoreStandIn;
using UserModule_LIVECORE_MASTER_PRESET_V4_02;

Example.Host.Run(args, System.Console.In, System.Console.Out);

namespace Example
{
    public class Host
    {
        readonly UserModuleClass_LIVECORE_MASTER_PRESET_V4_02 module =
            new UserModuleClass_LIVECORE_MASTER_PRESET_V4_02("LiveCore", "1", CrestronStringEncoding.eEncodingANSI);
        readonly LiveCore liveCore = new LiveCore();
        readonly Dictionary<object, string> outputNames = new Dictionary<object, string>();
        readonly TextWriter output;

        /// <summary>The commands go to the LiveCore stand-in first, and their replies to no one,
        /// so that the module finds them on its next refresh.</summary>
        public Host(IEnumerable<string> commands, TextWriter output)
        {
            this.output = output;
            foreach (string command in commands)
                liveCore.Write(command + "\n");
            module.LogosSplusInitialize();
            module.LogosSimplSharpInitialize();
            foreach (FieldInfo field in typeof(UserModuleClass_LIVECORE_MASTER_PRESET_V4_02).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                object signal = field.GetValue(module);
                if (signal is ValueOutput || signal is StringOutput)
                    outputNames[signal] = field.Name;
                else if (signal is IEnumerable array)
                    foreach ((object element, int i) in array.Cast<object>().Select((element, i) => (element, i + 1)))
                        outputNames[element] = $"{field.Name}[{i}]";
            }
            BufferInput fromLiveCore = ((InOutArray<BufferInput>)Signal("FROM_LIVECORE"))[1];
            module.OutputChanged += (signal, value) =>
            {
                output.WriteLine($"{outputNames[signal]} = {value.Replace("\n", "\\n")}");
                if (outputNames[signal] == "TO_LIVECORE[1]")
                    fromLiveCore.Drive(liveCore.Write(value));
            };
        }

        public static void Run(IEnumerable<string> commands, TextReader input, TextWriter output)
        {
            var host = new Host(commands, output);
            for (string line; (line = input.ReadLine()) != null;)
                host.Type(line);
        }

        /// <summary>The module's own signal field of that name, or null.</summary>
        public object Signal(string name)
        {
            return typeof(UserModuleClass_LIVECORE_MASTER_PRESET_V4_02).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(module);
        }

        /// <summary>NAME pushes a digital input; NAME n pushes element n of a digital input array,
        /// or drives an analog input to n.</summary>
        public void Type(string line)
        {
            string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            ushort n = 0;
            bool hasValue = words.Length == 2 && ushort.TryParse(words[1], out n);
            object signal = Signal(words[0]);
            DigitalInput digital = words.Length == 1 ? signal as DigitalInput
                : hasValue ? (signal as InOutArray<DigitalInput>)?.ElementAtOrDefault(n - 1) : null;
            if (digital != null)
            {
                digital.Drive(1);
                digital.Drive(0);
            }
            else if (hasValue && signal is AnalogInput analog)
                analog.Drive(n);
            else
                output.WriteLine($"No input for: {line}");
        }
    }
}
