// Stand-in for the Unity engine: placeholders for missing prefabs and scenes, and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    internal static class Placeholders
    {
        private const int MaxDepth = 6;
        // Entries of a missing prefab's array of parts: enough for the highest fixed index that
        // the game reads from such an array (10).
        private const int ArrayLength = 11;
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private static readonly Dictionary<string, List<string[]>> data = new Dictionary<string, List<string[]>>();
        private static bool referencesLoaded;

        // The lines of the engine's data file engine/name.txt kept with the resources, split into
        // words; '#' starts a comment.
        internal static List<string[]> Data(string name)
        {
            List<string[]> lines;
            if (data.TryGetValue(name, out lines))
            {
                return lines;
            }
            lines = new List<string[]>();
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "engine", name + ".txt");
            if (System.IO.File.Exists(file))
            {
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length > 0)
                    {
                        lines.Add(words);
                    }
                }
            }
            data[name] = lines;
            return lines;
        }

        // What engine/views says of the field ("View.field kind [value]"), or null.
        private static string ViewData(FieldInfo f, string kind)
        {
            string key = f.DeclaringType.Name + "." + f.Name;
            foreach (string[] w in Data("views"))
            {
                if (w.Length >= 2 && w[0] == key && w[1] == kind)
                {
                    return w.Length > 2 ? w[2] : "";
                }
            }
            return null;
        }

        // A type with this simple name deriving from baseType, from any loaded assembly.
        internal static Type FindType(string name, Type baseType)
        {
            string key = baseType.Name + ":" + name;
            Type found;
            if (types.TryGetValue(key, out found))
            {
                return found;
            }
            LoadReferences();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (Type t in all)
                {
                    if (t != null && t.Name == name && !t.IsGenericTypeDefinition && baseType.IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            types[key] = found;
            return found;
        }

        private static void LoadReferences()
        {
            if (referencesLoaded)
            {
                return;
            }
            referencesLoaded = true;
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                foreach (AssemblyName n in entry.GetReferencedAssemblies())
                {
                    try
                    {
                        Assembly.Load(n);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            try
            {
                Assembly.Load("Game");
            }
            catch (Exception)
            {
            }
        }

        // The game's MonoBehaviour of this name, if it has one.
        internal static Type GameBehaviour(string name)
        {
            Type t = FindType(name, typeof(MonoBehaviour));
            return t != null && !t.IsAbstract ? t : null;
        }

        // A placeholder object named name, carrying the MonoBehaviour of that name when the game has one.
        internal static GameObject Make(string name, bool asset)
        {
            GameObject go = new GameObject(name, asset);
            go.placeholder = true;
            Type t = GameBehaviour(name);
            if (t != null)
            {
                go.AddComponent(t);
            }
            return go;
        }

        // A missing prefab at the resource path: the components that engine/prefabs lists for it
        // or for its folder ("Prefab Component [path below its root] [field=value...]"), each object
        // that a line names holding only those of the game's, else the placeholder that Make gives.
        internal static GameObject Prefab(string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string folder = path.Substring(0, path.Length - name.Length);
            List<string[]> lines = Data("prefabs").FindAll(w => (w[0] == path || w[0] == folder) && w.Length >= 2);
            if (lines.Count == 0)
            {
                return Make(name, true);
            }
            GameObject root = new GameObject(name, true);
            root.placeholder = true;
            List<GameObject> listed = new List<GameObject>();
            foreach (string[] w in lines)
            {
                GameObject go = root;
                int at = w.Length > 2 && w[2].IndexOf('=') < 0 ? 3 : 2;
                foreach (string part in at == 3 ? w[2].Split('/') : new string[0])
                {
                    go = Under(go, part);
                }
                listed.Add(go);
                Type t = GameBehaviour(w[1]) ?? FindType(w[1], typeof(Component));
                if (t == null)
                {
                    Debug.LogError("Prefab " + path + ": no component named " + w[1]);
                    continue;
                }
                // The values that the prefab gave its fields, before the empty ones are filled.
                Component c = EngineLoop.Add(go, t, false);
                for (; at < w.Length; at++)
                {
                    Given(c, root, w[at]);
                }
                Fill(c);
            }
            listed.ForEach(go => go.listed = true);
            return root;
        }

        // A value that the prefab gave the component's field (field=value): for a GameObject or a
        // Transform, the object at that path below the prefab's root ("." the root), a vector as
        // x,y,z (a list of them split by ';'), a delegate's as Component.method (that component's
        // method on the same object, added to a list of delegates), else the value as read; a
        // renderer's materials given as their count (sharedMaterials=2), that many blank ones.
        private static void Given(Component c, GameObject root, string value)
        {
            int eq = value.IndexOf('=');
            FieldInfo f = c.GetType().GetField(value.Substring(0, eq), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            string v = value.Substring(eq + 1);
            if (c is Renderer && value.Substring(0, eq) == "sharedMaterials")
            {
                Material[] blank = new Material[int.Parse(v)];
                for (int n = 0; n < blank.Length; n++)
                {
                    blank[n] = new Material(Shader.Find("Diffuse"));
                    blank[n].name = c.gameObject.name;
                }
                ((Renderer)c).sharedMaterials = blank;
                return;
            }
            // A property of the component (its object's tag, a transform's localPosition) as a field.
            PropertyInfo p = (object)f == null ? c.GetType().GetProperty(value.Substring(0, eq)) : null;
            Type ft = (object)f != null ? f.FieldType : p.PropertyType;
            GameObject go = root;
            bool part = ft == typeof(GameObject) || ft == typeof(Transform);
            foreach (string name in part ? v.Split('/') : new string[0])
            {
                go = name == "." ? go : Under(go, name);
            }
            Type et = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (et != null && et.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) }) != null)
            {
                int dot = v.LastIndexOf('.');
                object call = Activator.CreateInstance(et, c.gameObject.GetComponent(v.Substring(0, dot)), v.Substring(dot + 1));
                ((IList)f.GetValue(c)).Add(call);
                return;
            }
            object given = ft == typeof(GameObject) ? go : ft == typeof(Transform) ? go.transform : Value(v, ft);
            if ((object)f != null)
            {
                f.SetValue(c, given);
            }
            else
            {
                p.SetValue(c, given);
            }
        }

        // The component of that name (the game's, else the engine's) on go, its fields filled as the
        // prefab or scene had them.
        private static Component Place(GameObject go, string owner, string component)
        {
            Type t = GameBehaviour(component) ?? FindType(component, typeof(Component));
            if (t == null)
            {
                Debug.LogError(owner + ": no component named " + component);
                return null;
            }
            return EngineLoop.Add(go, t, true);
        }

        // The objects of the scene being loaded, whose parts its other objects' fields point to.
        private static readonly List<GameObject> sceneObjects = new List<GameObject>();

        // Places the scene's own objects that engine/scenes lists ("Scene Component [path]
        // [field=value...]", the path in the scene defaulting to the component's name) as
        // placeholders, their fields filled (and the values that the scene gave them, a GameObject's
        // its path below the component's object) before any Awake; a scene not listed has one root
        // named after it, as Make gives.
        internal static void LoadScene(string name)
        {
            List<string[]> lines = Data("scenes").FindAll(w => w[0] == name && w.Length >= 2);
            if (lines.Count == 0)
            {
                Make(name, false);
                return;
            }
            List<GameObject> roots = new List<GameObject>();
            EngineLoop.suspend++;
            try
            {
                foreach (string[] w in lines)
                {
                    GameObject go = null;
                    int at = w.Length > 2 && w[2].IndexOf('=') < 0 ? 3 : 2;
                    foreach (string part in (at == 3 ? w[2] : w[1]).Split('/'))
                    {
                        go = (object)go != null ? Under(go, part) : roots.Find(r => r.name == part);
                        if ((object)go == null)
                        {
                            go = new GameObject(part, false);
                            go.placeholder = true;
                            roots.Add(go);
                        }
                    }
                    sceneObjects.Add(go);
                    Component c = Place(go, "Scene " + name, w[1]);
                    for (; (object)c != null && at < w.Length; at++)
                    {
                        Given(c, go, w[at]);
                    }
                }
            }
            finally
            {
                EngineLoop.suspend--;
                sceneObjects.Clear();
            }
            foreach (GameObject root in roots)
            {
                EngineLoop.Activate(root);
            }
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, parent.isAsset);
            go.placeholder = true;
            go.layer = parent.layer;
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // The child of that name, made when missing.
        private static GameObject Under(GameObject parent, string name)
        {
            foreach (Transform ct in parent.transform.children)
            {
                if (ct.name == name)
                {
                    return ct.gameObject;
                }
            }
            return Child(parent, name);
        }

        // The placeholder part for the field of c, under the containers that engine/views places it
        // in, or the part that it names as the same ("View.field as part"), hidden when the prefab
        // kept it so ("View.field hidden"), with the values that it sets on the part ("View.part set
        // Component.field value"; a delegate's value is the method of c that it calls) and the
        // children that it holds ("View.part holds N Component", each's values given as
        // "View.part/Component[n] set ...", every one's as "View.part/Component set ..."); a line
        // for an array's field holds for each entry.
        private static GameObject FieldChild(Component c, FieldInfo f, string name)
        {
            GameObject go = c.gameObject;
            string place = ViewData(f, "place");
            if (place != null)
            {
                foreach (string part in place.Split('/'))
                {
                    go = Under(go, part);
                    // The container's own values ("View.container set ..."), as a part's.
                    foreach (string[] w in Data("views"))
                    {
                        Set(c, go, w, f.DeclaringType.Name + "." + part, null);
                    }
                }
            }
            GameObject child = Under(go, name == f.Name ? ViewData(f, "as") ?? name : name);
            if (ViewData(f, "hidden") != null)
            {
                child.SetActive(false);
            }
            // A part that holds only what the code puts under it ("View.field plain") is no placeholder.
            if (ViewData(f, "plain") != null)
            {
                child.placeholder = false;
            }
            string key = f.DeclaringType.Name + "." + name, all = f.DeclaringType.Name + "." + f.Name;
            foreach (string[] w in Data("views"))
            {
                Set(c, child, w, key, all);
                Type held = w.Length == 4 && w[1] == "holds" && (w[0] == key || w[0] == all) ? FindType(w[3], typeof(Component)) : null;
                for (int n = 0; held != null && n < int.Parse(w[2]); n++)
                {
                    GameObject row = Under(child, w[3] + "[" + n + "]");
                    row.GetComponent(held);
                    foreach (string[] v in Data("views"))
                    {
                        Set(c, row, v, key + "/" + row.name, all + "/" + row.name);
                        Set(c, row, v, key + "/" + w[3], all + "/" + w[3]);
                    }
                }
            }
            return child;
        }

        // The value that the line of engine/views ("part set Component.field value", the part being
        // key or all) gives the part's component, which it adds when missing; a delegate's value is
        // the method of c that it calls (added to a list of delegates), a position's its coordinates
        // "x,y,z", a text the rest of the line.
        private static void Set(Component c, GameObject part, string[] w, string key, string all)
        {
            int dot = w.Length >= 4 && w[1] == "set" && (w[0] == key || w[0] == all) ? w[2].LastIndexOf('.') : -1;
            Type t = dot > 0 ? FindType(w[2].Substring(0, dot), typeof(Component)) : null;
            if (t == null)
            {
                return;
            }
            Component comp = part.GetComponent(t) ?? part.AddComponent(t);
            string v = string.Join(" ", w, 3, w.Length - 3);
            FieldInfo member = t.GetField(w[2].Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (member != null)
            {
                Type ft = member.FieldType;
                Type et = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : ft;
                object value = et.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) }) != null
                    ? Activator.CreateInstance(et, c, v) : Value(v, ft);
                if (et != ft)
                {
                    ((IList)member.GetValue(comp)).Add(value);
                }
                else
                {
                    member.SetValue(comp, value);
                }
            }
            // A property the prefab saved (a component left disabled: Behaviour.enabled).
            PropertyInfo prop = member == null ? t.GetProperty(w[2].Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public) : null;
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(comp, Value(v, prop.PropertyType));
            }
        }

        // A value as the engine data writes it: a vector as x,y,z (a list of them split by ';'), a
        // clip region as x,y,z,w, an enum's by its name, else as read.
        private static object Value(string v, Type type)
        {
            if (type == typeof(Vector3[]))
            {
                return Array.ConvertAll(v.Split(';'), x => (Vector3)Value(x, typeof(Vector3)));
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, v);
            }
            if (type == typeof(Vector3) || type == typeof(Vector4))
            {
                float[] xyz = Array.ConvertAll(v.Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
                return type == typeof(Vector3) ? (object)new Vector3(xyz[0], xyz[1], xyz[2]) : new Vector4(xyz[0], xyz[1], xyz[2], xyz[3]);
            }
            return Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // The component type that a placeholder adds when asked for type.
        internal static Type Concrete(Type type)
        {
            if (type == typeof(Renderer))
            {
                return typeof(MeshRenderer);
            }
            if (type == typeof(Collider))
            {
                return typeof(BoxCollider);
            }
            // A character controller or an interface anchor moves its object by itself: one is there
            // only where the engine data gives it, never for a probe (the race's items probe a racer's
            // part for a controller, the interface's layers every part for an anchor).
            if (type == typeof(CharacterController) || type.Name == "UIAnchor")
            {
                return null;
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface
                || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
            {
                return null;
            }
            return type;
        }

        private static Component InTree(GameObject go, Type type)
        {
            List<GameObject> tree = new List<GameObject>(sceneObjects);
            for (Transform t = go.transform; (object)t != null && t.gameObject.placeholder; t = t.parent)
            {
                tree.Add(t.gameObject);
            }
            foreach (GameObject o in tree)
            {
                foreach (Component c in o.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        private static Mesh BlankMesh(string name)
        {
            Mesh m = new Mesh();
            m.name = name;
            return m;
        }

        // How many placeholders hold the object; a copy's count is its original's, so that it answers
        // as its original does wherever it is placed.
        private static int Depth(GameObject go)
        {
            if ((object)go.copyOf != null)
            {
                return Depth(go.copyOf);
            }
            Transform p = go.transform.parent;
            return (object)p != null && p.gameObject.placeholder ? 1 + Depth(p.gameObject) : 0;
        }

        // Fills the component's empty serialized Component and GameObject fields with placeholder
        // children named after the field, as the missing prefab would have them.
        internal static void Fill(Component c)
        {
            GameObject go = c.gameObject;
            // The engine's own parts get the blank mesh the missing asset would have had.
            if (c is MeshFilter && ((MeshFilter)c).sharedMesh == null)
            {
                ((MeshFilter)c).sharedMesh = BlankMesh(go.name);
            }
            if (c is SkinnedMeshRenderer && ((SkinnedMeshRenderer)c).sharedMesh == null)
            {
                ((SkinnedMeshRenderer)c).sharedMesh = BlankMesh(go.name);
            }
            // And the blank material of the missing asset.
            if (c is Renderer && ((Renderer)c).sharedMaterial == null)
            {
                Material m = new Material(Shader.Find("Diffuse"));
                m.name = go.name;
                ((Renderer)c).sharedMaterial = m;
            }
            if (Depth(go) >= MaxDepth)
            {
                return;
            }
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A field hidden from the inspector could not have been wired in the prefab.
                    if (!Cloner.Serialized(f) || f.IsDefined(typeof(HideInInspector), false))
                    {
                        continue;
                    }
                    // A field that the game's own code sets is its runtime state, which the prefab
                    // leaves empty, unless engine/views says the prefab wired it.
                    bool set = SetByCode(f) && ViewData(f, "wired") == null;
                    Type ft = f.FieldType;
                    if (ft.IsArray && ft.GetArrayRank() == 1 && !set && FillArray(c, f))
                    {
                        continue;
                    }
                    if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
                    {
                        // As the engine loads a prefab: its lists and texts are empty, never null.
                        bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                        if (f.GetValue(c) == null)
                        {
                            if (ft.IsArray && ft.GetArrayRank() == 1)
                            {
                                f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                            }
                            else if (list)
                            {
                                f.SetValue(c, Activator.CreateInstance(ft));
                            }
                            else if (ft == typeof(string))
                            {
                                f.SetValue(c, "");
                            }
                        }
                        // The prefab's list, even where the code's initializer made it empty.
                        if (list && ((IList)f.GetValue(c)).Count == 0)
                        {
                            FillList(c, f);
                        }
                        continue;
                    }
                    if (set || !Object.IsNull(f.GetValue(c) as Object))
                    {
                        continue;
                    }
                    Type concrete = ft == typeof(GameObject) ? null : Concrete(ft);
                    if (ft != typeof(GameObject) && concrete == null)
                    {
                        continue;
                    }
                    // A reference to a kind of part that this tree already has points to that part,
                    // as a scene wires it, instead of growing the tree without end.
                    Component existing = typeof(MonoBehaviour).IsAssignableFrom(ft) ? InTree(go, concrete) : null;
                    if ((object)existing != null)
                    {
                        f.SetValue(c, existing);
                        continue;
                    }
                    // A prefab that the field points to, listed in engine/prefabs by the field ("View.field").
                    string prefab = t.Name + "." + f.Name;
                    if (ft == typeof(GameObject) && Data("prefabs").Exists(w => w[0] == prefab))
                    {
                        f.SetValue(c, Prefab(prefab));
                        continue;
                    }
                    GameObject child = FieldChild(c, f, f.Name);
                    f.SetValue(c, ft == typeof(GameObject) ? (object)child : child.GetComponent(concrete));
                }
            }
        }

        // The fields that some method (not a constructor) of their assembly stores a value other
        // than null to, read once from the methods' IL.
        private static readonly Dictionary<Assembly, HashSet<FieldInfo>> storedFields = new Dictionary<Assembly, HashSet<FieldInfo>>();
        private static Dictionary<short, OpCode> opCodes;

        private static bool SetByCode(FieldInfo f)
        {
            Assembly a = f.DeclaringType.Assembly;
            HashSet<FieldInfo> set;
            if (!storedFields.TryGetValue(a, out set))
            {
                set = StoredFields(a);
                storedFields[a] = set;
            }
            return set.Contains(f);
        }

        private static HashSet<FieldInfo> StoredFields(Assembly a)
        {
            if (opCodes == null)
            {
                opCodes = new Dictionary<short, OpCode>();
                foreach (FieldInfo o in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    OpCode op = (OpCode)o.GetValue(null);
                    opCodes[op.Value] = op;
                }
            }
            HashSet<FieldInfo> set = new HashSet<FieldInfo>();
            Type[] types;
            try
            {
                types = a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type t in types)
            {
                if (t == null)
                {
                    continue;
                }
                foreach (MethodInfo m in t.GetMethods(all))
                {
                    MethodBody body = m.GetMethodBody();
                    byte[] il = body == null ? null : body.GetILAsByteArray();
                    if (il == null)
                    {
                        continue;
                    }
                    OpCode prev = OpCodes.Nop;
                    for (int n = 0; n < il.Length;)
                    {
                        short code = il[n] == 0xFE ? (short)(0xFE00 | il[n + 1]) : il[n];
                        n += il[n] == 0xFE ? 2 : 1;
                        OpCode op;
                        if (!opCodes.TryGetValue(code, out op))
                        {
                            break;
                        }
                        if (op == OpCodes.Stfld && prev != OpCodes.Ldnull)
                        {
                            try
                            {
                                set.Add(m.Module.ResolveField(BitConverter.ToInt32(il, n),
                                    t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        switch (op.OperandType)
                        {
                            case OperandType.InlineNone:
                                break;
                            case OperandType.ShortInlineBrTarget:
                            case OperandType.ShortInlineI:
                            case OperandType.ShortInlineVar:
                                n += 1;
                                break;
                            case OperandType.InlineVar:
                                n += 2;
                                break;
                            case OperandType.InlineI8:
                            case OperandType.InlineR:
                                n += 8;
                                break;
                            case OperandType.InlineSwitch:
                                n += 4 + 4 * BitConverter.ToInt32(il, n);
                                break;
                            default:
                                n += 4;
                                break;
                        }
                        prev = op;
                    }
                }
            }
            return set;
        }

        // An array of parts gets placeholder children named "field[n]" in its empty entries, as the
        // missing prefab's list would have them: as long as the code made it, else the size that
        // engine/views gives, else ArrayLength entries; false for an array of anything else.
        private static bool FillArray(Component c, FieldInfo f)
        {
            Type et = f.FieldType.GetElementType();
            Type concrete = et == typeof(GameObject) ? null : Concrete(et);
            if (et != typeof(GameObject) && concrete == null)
            {
                return false;
            }
            Array arr = f.GetValue(c) as Array;
            if (arr == null || arr.Length == 0)
            {
                string size = ViewData(f, "size");
                arr = Array.CreateInstance(et, size != null ? int.Parse(size) : ArrayLength);
            }
            for (int n = 0; n < arr.Length; n++)
            {
                if (!Object.IsNull(arr.GetValue(n) as Object))
                {
                    continue;
                }
                GameObject child = FieldChild(c, f, f.Name + "[" + n + "]");
                arr.SetValue(et == typeof(GameObject) ? (object)child : child.GetComponent(concrete), n);
            }
            f.SetValue(c, arr);
            return true;
        }

        // A list of parts that engine/views gives a size holds that many placeholder parts
        // "field[n]", as an array of parts does.
        private static void FillList(Component c, FieldInfo f)
        {
            Type et = f.FieldType.GetGenericArguments()[0];
            Type concrete = et == typeof(GameObject) ? null : Concrete(et);
            string size = ViewData(f, "size");
            if (size == null || (et != typeof(GameObject) && concrete == null))
            {
                return;
            }
            IList list = (IList)f.GetValue(c);
            for (int n = 0; n < int.Parse(size); n++)
            {
                GameObject child = FieldChild(c, f, f.Name + "[" + n + "]");
                list.Add(et == typeof(GameObject) ? (object)child : child.GetComponent(concrete));
            }
        }
    }

    internal static class Cloner
    {
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // A field the engine would keep in a prefab: public or [SerializeField], not [NonSerialized].
        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || IsNonSerialized(f))
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            Type ft = f.FieldType;
            if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsInterface || ft == typeof(object) || ft.IsPointer)
            {
                return false;
            }
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>))
            {
                return false;
            }
            return true;
        }

#pragma warning disable SYSLIB0050
        private static bool IsNonSerialized(FieldInfo f)
        {
            return f.IsNotSerialized;
        }
#pragma warning restore SYSLIB0050

        internal static bool IsStandIn(Type t)
        {
            string n = t.Assembly.GetName().Name;
            return n == "UnityEngine" || n == "NGUI" || n == "FingerGestures" || n == "Plugins";
        }

        internal static Object Clone(Object original)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component comp = original as Component;
            GameObject go = (object)comp != null ? comp.gameObject : original as GameObject;
            if ((object)go == null)
            {
                Object o = original.CloneObject();
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject copy;
            EngineLoop.suspend++;
            try
            {
                copy = CopyTree(go, null, map, sources);
                copy.name = go.name + "(Clone)";
                foreach (Component src in sources)
                {
                    CopyFields(src, (Component)map[src], map);
                }
            }
            finally
            {
                EngineLoop.suspend--;
            }
            EngineLoop.Activate(copy);
            return (object)comp != null ? (Object)map[comp] : copy;
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.placeholder = src.placeholder;
            dst.copyOf = src.placeholder ? src : null;
            dst.listed = src.listed;
            dst.layer = src.layer;
            dst.tag = src.tag;
            if (!src.activeSelf)
            {
                dst.SetActive(false);
            }
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.SetParent(parent, false);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component d = EngineLoop.Add(dst, c.GetType(), false);
                if (c is Behaviour)
                {
                    ((Behaviour)d).enabled = ((Behaviour)c).enabled;
                }
                map[c] = d;
                sources.Add(c);
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, dst.transform, map, sources);
            }
            return dst;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool all = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!all && !Serialized(f)))
                    {
                        continue;
                    }
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        // Arrays, lists and serializable classes of the game or a stand-in get their own copy (such a
        // class a new one with its serialized fields); references into the copied tree point to the
        // copies.
        private static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Array arr = value as Array;
            if (arr != null && arr.Rank == 1)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int n = 0; n < arr.Length; n++)
                {
                    copy.SetValue(Remap(arr.GetValue(n), map), n);
                }
                return copy;
            }
            Type vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object o in (IList)value)
                {
                    copy.Add(Remap(o, map));
                }
                return copy;
            }
            if (vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && (IsStandIn(vt) || vt.Assembly.GetName().Name == "Game")
                && vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(vt, true);
                map[value] = copy;
                for (Type t = vt; t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (Serialized(f))
                        {
                            f.SetValue(copy, Remap(f.GetValue(value), map));
                        }
                    }
                }
                return copy;
            }
            return value;
        }

        internal static object Memberwise(object o)
        {
            return memberwiseClone.Invoke(o, null);
        }
    }
}
