using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CalvoTia;
using Xunit;

namespace Desktop.Tests
{
    public class StateChangeTests
    {
        // Written like the database entities: named properties kept in the originator's store.
        private class Entity : ExpandingStateChangeOriginator
        {
            public string Name { get { return GetProperty<string>(); } set { SetProperty(value); } }
        }

        [Fact]
        public void PropertyChangesUndoAndRedoThroughHistory()
        {
            Entity entity = new Entity();
            List<string> raised = new List<string>();
            entity.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            History history = new History();
            HistoryState state = new HistoryState();

            entity.StartTransaction(state.StateChanges);
            entity.Name = "Granite";
            ((dynamic)entity).Finish = "Polished";
            entity.EndTransaction();
            history.AddState(state);

            Assert.Equal("Polished", (string)((dynamic)entity).Finish);
            Assert.Equal(new[] { "Name", "Finish" }, raised);

            history.Undo();
            Assert.Null(entity.Name);
            Assert.Null(entity["Finish"]);
            history.Redo();
            Assert.Equal("Granite", entity.Name);
            Assert.Equal("Polished", entity["Finish"]);

            // Outside a transaction a change is applied but not recorded.
            entity.Name = "Marble";
            Assert.Equal("Marble", entity.Name);
            Assert.False(history.RedoAvailable());
            Assert.Equal(1, history.HistoryPosition);
        }

        [Fact]
        public void StateTrackingListSetToItsOwnValueRecordsNoStep()
        {
            History history = new History();
            StateTrackingList<int> list = new StateTrackingList<int>(history);
            list.Add(4);

            list.StartTransaction();
            list[0] = 4;
            list.EndTransaction();
            Assert.Equal(1, history.HistoryPosition);

            list.StartTransaction();
            list[0] = 5;
            list.EndTransaction();
            Assert.Equal(2, history.HistoryPosition);
        }

        [Fact]
        public void StateTrackingListAddRemoveUndo()
        {
            History history = new History();
            StateTrackingList<int> list = new StateTrackingList<int>(history);
            int changes = 0;
            list.ListChanged += () => changes++;

            list.Add(1);
            list.Add(2);
            list.Remove(1);
            Assert.Equal(new[] { 2 }, list.ToArray());

            history.Undo();
            Assert.Equal(new[] { 1, 2 }, list.ToArray());
            history.Undo();
            Assert.Equal(new[] { 1 }, list.ToArray());
            history.Redo();
            Assert.Equal(new[] { 1, 2 }, list.ToArray());

            // A transaction is one history step.
            list.StartTransaction();
            list.Add(3);
            list[0] = 9;
            list.EndTransaction();
            Assert.Equal(new[] { 9, 2, 3 }, list.ToArray());
            history.Undo();
            Assert.Equal(new[] { 1, 2 }, list.ToArray());
            Assert.Equal(10, changes);
        }

        [Fact]
        public void ChangeCombiningAndRedoBranchRules()
        {
            Entity entity = new Entity();
            CompositeStateChange earlier = new CompositeStateChange(new PropertyStateChange(entity, "Name", null, "a"));

            // A later change of the same property merges and keeps the first old value.
            Assert.True(earlier.Combine(new CompositeStateChange(new PropertyStateChange(entity, "Name", "a", "b"))));
            Assert.Equal(1, earlier.Count);
            PropertyStateChange merged = (PropertyStateChange)earlier[0];
            Assert.Null(merged.before);
            Assert.Equal("b", merged.after);
            // A change of another property is not merged.
            Assert.False(earlier.Combine(new CompositeStateChange(new PropertyStateChange(entity, "Finish", null, "x"))));
            // Changes that change nothing are dropped.
            earlier.Add(new PropertyStateChange(entity, "Name", "b", "b"));
            Assert.Equal(1, earlier.Count);

            // Recording after an undo drops the states that could have been redone.
            History history = new History();
            history.AddState(new HistoryState(new PropertyStateChange(entity, "Name", null, "a")));
            history.AddState(new HistoryState(new PropertyStateChange(entity, "Name", "a", "b")));
            history.Undo();
            history.AddState(new HistoryState(new PropertyStateChange(entity, "Name", "a", "c")));
            Assert.False(history.RedoAvailable());
            Assert.Equal(2, history.HistoryPosition);
        }

        [Fact]
        public void GroupsLoadFromSavedXml()
        {
            GroupManager saved = new GroupManager();
            saved.Group(new List<int> { 4, 7 });
            Assert.False(saved.IsGroupAvailable(new List<int> { 7, 8 }));
            MemoryStream stream = new MemoryStream();
            new XmlSerializer(typeof(GroupManager)).Serialize(stream, saved);
            stream.Position = 0;

            GroupManager loaded = new GroupManager();
            loaded.Load(stream);

            Assert.Equal(new[] { 4, 7 }, loaded.GetGroup(7));
            Assert.True(loaded.IsUngroupAvailable(new List<int> { 4, 5 }));
        }

        [Fact]
        public void AHistoryStateWithoutChangesReadsBackFromItsXml()
        {
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
                ((IXmlSerializable)new HistoryState()).WriteXml(writer);

            HistoryState loaded = new HistoryState(new PropertyStateChange(new Entity(), "Name", null, "a"));
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
                ((IXmlSerializable)loaded).ReadXml(reader);

            Assert.Equal(0, loaded.StateChangeCount);
        }
    }
}
