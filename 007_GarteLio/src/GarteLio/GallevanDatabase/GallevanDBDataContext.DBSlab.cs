using System;
using System.ComponentModel;
using System.Linq;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// What the slabs (DBSlab) share through their database: the slab objects' change
    /// notifications, the image editor, the resolution shown for the open image and the join
    /// state of the slabtribute definitions.
    /// </summary>
    public partial class GallevanDBDataContext
    {
        /// <summary>
        /// The shared slab objects; slabs follow its changes while they are open.
        /// </summary>
        public SharedSlabObjects SSO { get; } = new SharedSlabObjects();

        /// <summary>
        /// The resolution of the open slab image as shown to the user.
        /// </summary>
        public string ActualResolution { get; set; }

        private SlabImageEditor imageEditor;

        /// <summary>
        /// The image editor of this database.
        /// </summary>
        public SlabImageEditor ImageEditor()
        {
            return imageEditor ?? (imageEditor = new SlabImageEditor(this));
        }

        /// <summary>
        /// Drops the join state of every slabtribute definition read into memory, so that it is
        /// built again from the definitions.
        /// </summary>
        public void SlabtributeJoinStateDeleteAll()
        {
            foreach (SlabtributeDefinition definition in SlabtributeDefinitions.Local)
            {
                definition.DefinitionJoin = null;
            }
        }
    }

    /// <summary>
    /// Objects the slabs share; tells its listeners when one of them (a bitmap, the markup)
    /// changes.
    /// </summary>
    public class SharedSlabObjects : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Lets go of the listeners.
        /// </summary>
        public void Dispose()
        {
            PropertyChanged = null;
        }
    }

    /// <summary>
    /// The image editor; the image it has open is named by the ImageEditor_ImagePath setting.
    /// </summary>
    public class SlabImageEditor
    {
        private readonly GallevanDBDataContext database;

        public SlabImageEditor(GallevanDBDataContext database)
        {
            this.database = database;
        }

        /// <summary>
        /// Closes the open image: the editor names none any more.
        /// </summary>
        public void UnloadImage()
        {
            database.SetSetting("ImageEditor_ImagePath", "");
        }
    }
}
