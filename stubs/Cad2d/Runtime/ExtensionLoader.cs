// Stand-in for the 2D CAD program's loader of .NET extensions: initializes the extension class and registers the commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.Runtime
{
    public static class ExtensionLoader
    {
        private static readonly Dictionary<string, MethodInfo> Commands = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<Type, object> CommandObjects = new Dictionary<Type, object>();
        private static readonly List<IExtensionApplication> Extensions = new List<IExtensionApplication>();

        public static void Load(string fileName)
        {
            var assembly = Assembly.LoadFrom(fileName);
            // Only classes named by CommandClassAttribute are searched for commands; AutoCAD
            // searches every exported type when the assembly carries no such attribute.
            foreach (var commandClass in assembly.GetCustomAttributes<CommandClassAttribute>())
                foreach (var method in commandClass.Type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static))
                    foreach (var command in method.GetCustomAttributes<CommandMethodAttribute>())
                        Commands[command.GlobalName.ToUpperInvariant()] = method;
            var extensionClass = assembly.GetCustomAttribute<ExtensionApplicationAttribute>();
            if (extensionClass == null) return;
            var extension = (IExtensionApplication)Activator.CreateInstance(extensionClass.Type, true);
            extension.Initialize();
            Extensions.Add(extension);
        }

        /// <summary>
        /// Ends the loaded extensions, as the program does when it closes.
        /// </summary>
        public static void Terminate()
        {
            foreach (var extension in Extensions.AsEnumerable().Reverse())
                extension.Terminate();
            Extensions.Clear();
        }

        internal static bool RunCommand(string globalName, Document document)
        {
            MethodInfo method;
            if (!Commands.TryGetValue(globalName, out method)) return false;
            object target = null;
            // One instance per class serves all documents here, while AutoCAD makes a separate
            // instance for each document.
            if (!method.IsStatic && !CommandObjects.TryGetValue(method.DeclaringType, out target))
                CommandObjects[method.DeclaringType] = target = Activator.CreateInstance(method.DeclaringType, true);
            var active = Application.DocumentManager.MdiActiveDocument;
            Application.DocumentManager.MdiActiveDocument = document;
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                document.Editor.WriteMessage("Exception in command " + globalName + ": " + e.InnerException);
            }
            finally
            {
                Application.DocumentManager.MdiActiveDocument = active;
            }
            return true;
        }
    }
}
