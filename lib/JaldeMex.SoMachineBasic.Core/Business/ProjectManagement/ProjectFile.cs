using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement
{
    /// <summary>
    /// The project file (.smbp): the project model written in JSON as it stands, every property kept by a field
    /// (those with a setter, even private, and the get-only ones with their own field), lists filled in place,
    /// objects of a derived kind named by their type, links between objects kept as references. The application
    /// a controller holds carries its project in the same form.
    /// </summary>
    public static class ProjectFile
    {
        /// <summary>
        /// The extension of project files.
        /// </summary>
        public const string Extension = ".smbp";

        private static readonly Type[] ModelTypes = typeof(ProjectFile).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition).ToArray();

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            ReferenceHandler = ReferenceHandler.Preserve,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Describe } }
        };

        /// <summary>
        /// Writes an object of the project model in the project's form.
        /// </summary>
        public static string Write(object value)
        {
            return JsonSerializer.Serialize(value, value.GetType(), Options);
        }

        /// <summary>
        /// Reads an object of the project model from the project's form.
        /// </summary>
        public static T Read<T>(string text)
        {
            return JsonSerializer.Deserialize<T>(text, Options);
        }

        /// <summary>
        /// Saves a project to a file, which becomes its file and names it.
        /// </summary>
        public static void Save(SoMachineBasicProject project, string path)
        {
            project.FullName = path;
            project.Name = Path.GetFileName(path);
            project.IsDefaultProject = false;
            project.IsDirty = false;
            File.WriteAllText(path, Write(project));
        }

        /// <summary>
        /// Opens a project file and makes its project the current one; a protected project opens locked.
        /// </summary>
        public static SoMachineBasicProject Open(string path)
        {
            var project = Read<SoMachineBasicProject>(File.ReadAllText(path));
            project.FullName = path;
            project.Name = Path.GetFileName(path);
            project.IsDefaultProject = false;
            project.IsDirty = false;
            project.IsPasswordLocked = project.GlobalProperties.ProjectProtection.IsProtected;
            project.MakeCurrent();
            return project;
        }

        private static void Describe(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object || info.Type.Assembly != typeof(ProjectFile).Assembly)
            {
                return;
            }

            var derived = ModelTypes.Where(t => t != info.Type && info.Type.IsAssignableFrom(t)).ToList();
            if (derived.Count > 0)
            {
                info.PolymorphismOptions = new JsonPolymorphismOptions();
                derived.ForEach(t => info.PolymorphismOptions.DerivedTypes.Add(new JsonDerivedType(t, t.FullName)));
            }

            var constructor = info.Type.GetConstructors();
            if (!info.Type.IsAbstract && !info.Type.IsInterface && info.Type.GetConstructor(Type.EmptyTypes) == null && constructor.Length == 1)
            {
                info.CreateObject = () => constructor[0].Invoke(constructor[0].GetParameters().Select(p => Activator.CreateInstance(p.ParameterType)).ToArray());
            }

            foreach (var property in info.Properties.ToList())
            {
                var member = property.AttributeProvider as PropertyInfo;
                var field = member == null ? null : member.DeclaringType.GetField("<" + member.Name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
                if (member == null || (member.SetMethod == null && field == null))
                {
                    info.Properties.Remove(property);
                    continue;
                }

                property.Set = (owner, value) =>
                {
                    if (!Fill(member.GetValue(owner), value))
                    {
                        if (member.SetMethod != null)
                        {
                            member.SetValue(owner, value);
                        }
                        else
                        {
                            field.SetValue(owner, value);
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Fills a list or a dictionary the owner holds with the items read, keeping the list (and what listens to it).
        /// </summary>
        private static bool Fill(object current, object read)
        {
            var list = current as IList;
            var dictionary = current as IDictionary;
            if (list != null && read is IList && !list.IsFixedSize && current != read)
            {
                list.Clear();
                foreach (var item in (IList)read)
                {
                    list.Add(item);
                }

                return true;
            }

            if (dictionary != null && read is IDictionary && current != read)
            {
                foreach (DictionaryEntry entry in (IDictionary)read)
                {
                    if (!dictionary.Contains(entry.Key) || !Fill(dictionary[entry.Key], entry.Value))
                    {
                        dictionary[entry.Key] = entry.Value;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
