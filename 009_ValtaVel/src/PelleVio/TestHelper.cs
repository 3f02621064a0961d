/*
 * Keeps one ModelViewTestHelper per registered model in a static list and forwards command
 * logging, script reads and clearing to it. Calls for an unregistered model do nothing, and
 * GetTestScript then returns an empty string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace PelleVio
{
    public static class TestHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ModelViewTestHelper helperFor(INotifyPropertyChanged model)
        {
            // Matches by reference, since == on an interface type compares references; lookup is a
            // linear scan.
            return registry.FirstOrDefault(a => a.Model == model);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterModel(INotifyPropertyChanged model)
        {
            // Skipped when IsAssigned is false for the model or when a helper already exists, so a
            // model is registered at most once.
            if (!model.IsAssigned() || helperFor(model).IsAssigned()) return;
            var helper = new ModelViewTestHelper(model);
            registry.Add(helper);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogCommand(INotifyPropertyChanged model, string command)
        {
            helperFor(model)?.Add(command);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTestScript(INotifyPropertyChanged model)
        {
            return helperFor(model)?.Script ?? string.Empty;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearTest(INotifyPropertyChanged model)
        {
            helperFor(model)?.Clear();
        }
        
        /// <summary>
        /// Entries are only added, never removed; ClearTest leaves the helper in place.
        /// </summary>
        private static readonly List<ModelViewTestHelper> registry = new List<ModelViewTestHelper>();
    }
}
