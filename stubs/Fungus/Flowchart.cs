// Stands in for Fungus's Flowchart: typed variables and named blocks of commands read from a JSON story.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fungus
{
    /// <summary>
    /// storyPath is the Resources path of a text asset holding the story JSON:
    /// {"variables": {"BoolCheck": false, "IntCheck": 0}, "blocks": {"Start": [command, ...], ...}}.
    /// A variable is a bool or an int, as its JSON value. Commands: {"say": text, "character": name,
    /// "id": localization id}, {"menu": [{"text": choice, "block": name}, ...]}, {"call": GameObject
    /// name ("" = this one), "method": name, "args": [...]}, {"if": bool var, "then": [...],
    /// "else": [...]}, {"block": name}.
    /// </summary>
    public class Flowchart : MonoBehaviour
    {
        /// <summary>
        /// Fungus keeps a Flowchart's blocks and variables as components set up in the scene, while
        /// this stub reads them once, on first use, from the JSON text asset at storyPath; when
        /// storyPath is empty or the asset is missing, the stub has no blocks or variables, so
        /// every ExecuteBlock fails and every variable set is refused.
        /// </summary>
        public string storyPath = "";

        private Dictionary<string, object> variables;
        private Dictionary<string, JArray> blocks;
        private readonly Dictionary<string, BlockRun> running = new Dictionary<string, BlockRun>();

        private static readonly Regex variablePattern = new Regex(@"\{\$(\w+)\}");

        private class BlockRun
        {
            public string name;
            public bool stopped;
            public bool finished;
            public bool inStep;
            public Coroutine coroutine;
            public SayDialog sayDialog;
        }

        private class Frame
        {
            public JArray commands;
            public int index;
        }

        /// <summary>Starts the block over frames; false when it does not exist or is already running.</summary>
        public virtual bool ExecuteBlock(string blockName)
        {
            Load();
            if (blockName == null || !blocks.ContainsKey(blockName))
            {
                Debug.LogError("Block " + blockName + " does not exist in flowchart " + gameObject.name);
                return false;
            }
            if (running.ContainsKey(blockName))
            {
                Debug.LogWarning(blockName + " cannot be called/executed, it is already running.");
                return false;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Block " + blockName + " couldn't be started because flowchart " + gameObject.name + " is inactive");
                return false;
            }
            BlockRun run = new BlockRun();
            run.name = blockName;
            running[blockName] = run;
            Coroutine coroutine = StartCoroutine(RunBlock(run));
            if (!run.finished)
            {
                run.coroutine = coroutine;
            }
            return true;
        }

        public virtual bool HasExecutingBlocks()
        {
            return running.Count > 0;
        }

        public virtual void StopAllBlocks()
        {
            foreach (BlockRun run in new List<BlockRun>(running.Values))
            {
                StopRun(run);
            }
        }

        public virtual void SetBooleanVariable(string key, bool value)
        {
            SetVariable(key, value);
        }

        public virtual void SetIntegerVariable(string key, int value)
        {
            SetVariable(key, value);
        }

        /// <summary>Replaces each {$Name} with the value of variable Name.</summary>
        public virtual string SubstituteVariables(string input)
        {
            // Only this flowchart's own variables are looked up here, and an unknown name is left
            // as written; Fungus also checks its global variables before giving up.
            Load();
            return variablePattern.Replace(input, m =>
            {
                object value;
                if (!variables.TryGetValue(m.Groups[1].Value, out value))
                {
                    return m.Value;
                }
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            });
        }

        protected virtual void OnDisable()
        {
            // Unity ends the coroutines of a disabled object; the blocks are over.
            StopAllBlocks();
        }

        // ---- variables ----

        private void SetVariable(string key, object value)
        {
            Load();
            object old;
            if (key == null || !variables.TryGetValue(key, out old) || old.GetType() != value.GetType())
            {
                Debug.LogWarning("Variable " + key + " of type " + value.GetType().Name + " not found in flowchart " + gameObject.name);
                return;
            }
            variables[key] = value;
        }

        private void Load()
        {
            if (blocks != null)
            {
                return;
            }
            blocks = new Dictionary<string, JArray>();
            variables = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(storyPath))
            {
                return;
            }
            TextAsset asset = Resources.Load<TextAsset>(storyPath);
            if (asset == null)
            {
                Debug.LogError("Flowchart " + gameObject.name + ": story " + storyPath + " not found");
                return;
            }
            JObject story = JObject.Parse(asset.text);
            JObject vars = story["variables"] as JObject;
            if (vars != null)
            {
                foreach (JProperty v in vars.Properties())
                {
                    variables[v.Name] = FromJson(v.Value);
                }
            }
            JObject blockTable = story["blocks"] as JObject;
            if (blockTable != null)
            {
                foreach (JProperty b in blockTable.Properties())
                {
                    blocks[b.Name] = b.Value as JArray ?? new JArray();
                }
            }
        }

        /// <summary>
        /// Fungus has string, float and other variable types, but this stub keeps only bool and
        /// int, and every other JSON value goes through the int cast.
        /// </summary>
        private static object FromJson(JToken token)
        {
            if (token.Type == JTokenType.Boolean)
            {
                return (bool)token;
            }
            return (int)token;
        }

        // ---- running blocks ----

        private void StopRun(BlockRun run)
        {
            run.stopped = true;
            if (run.coroutine != null && !run.inStep)
            {
                StopCoroutine(run.coroutine);
            }
            if (run.sayDialog != null)
            {
                run.sayDialog.Stop();
                run.sayDialog = null;
            }
            EndRun(run);
        }

        private void EndRun(BlockRun run)
        {
            run.finished = true;
            BlockRun current;
            if (running.TryGetValue(run.name, out current) && current == run)
            {
                running.Remove(run.name);
            }
        }

        private IEnumerator RunBlock(BlockRun run)
        {
            List<Frame> stack = new List<Frame>();
            stack.Add(new Frame { commands = blocks[run.name] });
            run.inStep = true;
            while (stack.Count > 0 && !run.stopped)
            {
                Frame frame = stack[stack.Count - 1];
                if (frame.index >= frame.commands.Count)
                {
                    stack.RemoveAt(stack.Count - 1);
                    continue;
                }
                JObject command = frame.commands[frame.index++] as JObject;
                if (command == null)
                {
                    continue;
                }
                if (command["say"] != null)
                {
                    bool done = false;
                    IEnumerator say = Say(run, command, () => done = true);
                    SayDialog dialog = run.sayDialog;
                    while (!run.stopped && say.MoveNext())
                    {
                        run.inStep = false;
                        yield return say.Current;
                        run.inStep = true;
                    }
                    run.sayDialog = null;
                    if (!done)
                    {
                        break;
                    }
                    JObject next = Peek(stack);
                    if ((next == null || next["menu"] == null) && dialog != null)
                    {
                        dialog.FadeWhenDone();
                    }
                }
                else if (command["menu"] != null)
                {
                    ShowMenu(command["menu"] as JArray);
                }
                else if (command["call"] != null)
                {
                    Call(command);
                }
                else if (command["if"] != null)
                {
                    JArray branch = (Test(command) ? command["then"] : command["else"]) as JArray;
                    if (branch != null)
                    {
                        stack.Add(new Frame { commands = branch });
                    }
                }
                else if (command["block"] != null)
                {
                    string target = (string)command["block"];
                    if (!blocks.ContainsKey(target))
                    {
                        Debug.LogError("Block " + target + " does not exist in flowchart " + gameObject.name);
                        break;
                    }
                    if (target != run.name && running.ContainsKey(target))
                    {
                        Debug.LogWarning(target + " cannot be called/executed, it is already running.");
                        break;
                    }
                    running.Remove(run.name);
                    run.name = target;
                    running[target] = run;
                    stack.Clear();
                    stack.Add(new Frame { commands = blocks[target] });
                }
                else
                {
                    Debug.LogError("Flowchart " + gameObject.name + ": unknown command " + command.ToString(Newtonsoft.Json.Formatting.None));
                }
            }
            run.inStep = false;
            EndRun(run);
        }

        /// <summary>The command that will run after the current one, or null.</summary>
        private static JObject Peek(List<Frame> stack)
        {
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                if (stack[i].index < stack[i].commands.Count)
                {
                    return stack[i].commands[stack[i].index] as JObject;
                }
            }
            return null;
        }

        private IEnumerator Say(BlockRun run, JObject command, Action onComplete)
        {
            string who = (string)command["character"];
            Character character = Character.Find(who);
            SayDialog dialog;
            if (character != null && character.setSayDialog != null)
            {
                dialog = character.setSayDialog;
                dialog.gameObject.SetActive(true);
                SayDialog.ActiveSayDialog = dialog;
            }
            else
            {
                dialog = SayDialog.GetSayDialog();
            }
            run.sayDialog = dialog;
            if (character != null)
            {
                dialog.SetCharacterName(character.NameText, character.nameColor);
            }
            else
            {
                dialog.SetCharacterName(who ?? "", Color.white);
            }
            Func<string> line = () => SayText(command);
            dialog.lineSource = line;
            return dialog.DoSay(line(), true, true, onComplete);
        }

        /// <summary>The line in the active language when the command has a localized "id", variables substituted.</summary>
        private string SayText(JObject command)
        {
            string text = (string)command["say"] ?? "";
            string id = (string)command["id"];
            if (!string.IsNullOrEmpty(id))
            {
                Localization localization = FindObjectOfType<Localization>();
                string localized = localization != null ? localization.GetLocalizedString(id) : null;
                if (!string.IsNullOrEmpty(localized))
                {
                    text = localized;
                }
            }
            return SubstituteVariables(text);
        }

        private void ShowMenu(JArray options)
        {
            MenuDialog menu = MenuDialog.GetMenuDialog();
            menu.Clear();
            if (options == null)
            {
                return;
            }
            foreach (JToken option in options)
            {
                string target = (string)option["block"];
                menu.AddOption(Writer.Format(SubstituteVariables((string)option["text"] ?? "")), true, () =>
                {
                    if (!string.IsNullOrEmpty(target) && this != null)
                    {
                        ExecuteBlock(target);
                    }
                });
            }
        }

        private bool Test(JObject command)
        {
            // Fungus's If command compares a variable of any type with an operator and a value,
            // but this stub only tests whether a bool variable is true, so an int variable always
            // takes the else branch.
            string key = (string)command["if"];
            object current;
            if (!variables.TryGetValue(key, out current))
            {
                Debug.LogWarning("Variable " + key + " not found in flowchart " + gameObject.name);
                return false;
            }
            return current is bool && (bool)current;
        }

        // ---- Invoke Method ----

        private void Call(JObject command)
        {
            string targetName = (string)command["call"];
            string methodName = (string)command["method"];
            JArray args = command["args"] as JArray ?? new JArray();
            GameObject target = string.IsNullOrEmpty(targetName) || targetName == gameObject.name ? gameObject : FindInScene(targetName);
            if (target == null)
            {
                Engine.Report(new InvalidOperationException("Flowchart " + gameObject.name + ": no GameObject named " + targetName + " for " + methodName));
                return;
            }
            bool named = false;
            foreach (Component component in target.GetComponents<Component>())
            {
                foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name != methodName || parameters.Length != args.Count)
                    {
                        continue;
                    }
                    named = true;
                    object[] values = new object[parameters.Length];
                    bool converted = true;
                    for (int i = 0; i < parameters.Length && converted; i++)
                    {
                        converted = TryConvert(args[i], parameters[i].ParameterType, out values[i]);
                    }
                    if (!converted)
                    {
                        continue;
                    }
                    object result;
                    try
                    {
                        result = method.Invoke(component, values);
                    }
                    catch (TargetInvocationException e)
                    {
                        Engine.Report(e.InnerException ?? e);
                        return;
                    }
                    IEnumerator routine = result as IEnumerator;
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (routine != null && behaviour != null)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                    return;
                }
            }
            Engine.Report(new InvalidOperationException("Flowchart " + gameObject.name + ": " + targetName + " has no public method "
                + methodName + " taking " + args.Count + " argument(s)" + (named ? " of these values " + args.ToString(Newtonsoft.Json.Formatting.None) : "")));
        }

        /// <summary>
        /// A JSON argument as the parameter type: numbers, bools, strings, enums by name; a
        /// GameObject or component from a GameObject name (else a prefab by Resources path); other
        /// assets by Resources path.
        /// </summary>
        private static bool TryConvert(JToken token, Type type, out object value)
        {
            value = null;
            try
            {
                if (token == null || token.Type == JTokenType.Null)
                {
                    return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
                }
                if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                {
                    value = FindObject((string)token, type);
                    return value != null;
                }
                if (type.IsEnum)
                {
                    value = token.Type == JTokenType.String ? Enum.Parse(type, (string)token, true) : Enum.ToObject(type, (long)token);
                    return true;
                }
                if (type == typeof(string))
                {
                    value = token.Type == JTokenType.String ? (string)token : token.ToString(Newtonsoft.Json.Formatting.None);
                    return true;
                }
                value = token.ToObject(type);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Fungus's commands hold their targets directly, so an inactive object is found too.</summary>
        private static GameObject FindInScene(string name)
        {
            GameObject go = GameObject.Find(name);
            foreach (GameObject root in Engine.Roots())
            {
                if (go != null) break;
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                {
                    if (t.name == name) { go = t.gameObject; break; }
                }
            }
            return go;
        }

        private static object FindObject(string name, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(UnityEngine.Object) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = FindInScene(name);
                if (go == null)
                {
                    go = Resources.Load<GameObject>(name);
                }
                if (go == null)
                {
                    return null;
                }
                if (!typeof(Component).IsAssignableFrom(type))
                {
                    return go;
                }
                Component component = go.GetComponent(type);
                return component == null ? null : component;
            }
            UnityEngine.Object asset = Resources.Load(name, type);
            return asset == null ? null : asset;
        }
    }
}
