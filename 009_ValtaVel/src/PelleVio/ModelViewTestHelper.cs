using System.Collections.Generic;
using System.ComponentModel;

namespace PelleVio
{
    /// <summary>
    /// Records the commands run on one model (or under one name) as the lines of a test script.
    /// </summary>
    public class ModelViewTestHelper
    {
        private readonly List<string> commands = new List<string>();

        public INotifyPropertyChanged Model { get; }

        public string Name { get; }

        public ModelViewTestHelper(INotifyPropertyChanged model)
        {
            Model = model;
            Name = model.GetType().FullName;
        }

        public ModelViewTestHelper(string name)
        {
            Name = name;
        }

        public void Add(string command)
        {
            commands.Add(command);
        }

        public string Script => string.Join("\r\n", commands);

        public void Clear()
        {
            commands.Clear();
        }
    }
}
