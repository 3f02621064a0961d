using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using GarteLio.GallevanDatabase;
using Locator.Model;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The Locator's job slab view model: a change of its slab asks for the thumbnail again until
    /// it is disposed.
    /// </summary>
    public class LocatorJobSlabTests
    {
        [Fact]
        public void ASlabChangeRaisesTheThumbnailUntilTheViewModelIsDisposed()
        {
            var slab = (DBSlab)FormatterServices.GetUninitializedObject(typeof(DBSlab));
            MethodInfo raise = typeof(CalvoTia.ExpandingStateChangeOriginator).GetMethod("OnPropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
            var changed = new List<string>();

            var job = new JobSlabViewModel(null, slab, null);
            job.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            raise.Invoke(slab, new object[] { "Title" });
            Assert.Equal(new[] { "Thumbnail" }, changed);

            job.Dispose();
            raise.Invoke(slab, new object[] { "Title" });
            Assert.Single(changed);
        }
    }
}
