using GarviZo;
using RenveNex;
using Prism.Commands;
using Prism.Mvvm;
using GarteLio;
using GarteLio.GallevanDatabase;
namespace TelneVex;

/// <summary>
/// One editable row in the slab dimension dialog. Length and Width read and write the wrapped
/// DBSlab directly, so edits change the slab even if the dialog is cancelled.
/// </summary>
public class SlabViewModel : BindableBase
{
    private string inventoryID;

    private DBSlab slab;

    /// <summary>
    /// Raising Valid after every change keeps the parent's Valid and the OK button in step with
    /// each keystroke.
    /// </summary>
    public Measurement Length
    {
        get
        {
            return new Measurement(this.Slab.Length);
        }
        set
        {
            this.Slab.Length = (GarviZo.Unit.Meter)value.Value.ConvertTo(typeof(GarviZo.Unit.Meter));
            this.RaisePropertyChanged(nameof(this.Length));
            this.RaisePropertyChanged(nameof(this.Valid));
        }
    }

    public Measurement Width
    {
        get
        {
            return new Measurement(this.Slab.Width);
        }
        set
        {
            this.Slab.Width = (GarviZo.Unit.Meter)value.Value.ConvertTo(typeof(GarviZo.Unit.Meter));
            this.RaisePropertyChanged(nameof(this.Width));
            this.RaisePropertyChanged(nameof(this.Valid));
        }
    }

    public string InventoryID
    {
        get
        {
            return this.inventoryID;
        }
        private set
        {
            this.inventoryID = value;
        }
    }

    private DBSlab Slab
    {
        get
        {
            return this.slab;
        }
        set
        {
            this.slab = value;
        }
    }

    /// <summary>
    /// InventoryID is copied once here and does not follow later changes to the slab.
    /// </summary>
    public SlabViewModel(DBSlab slab)
    {
        this.Slab = slab;
        this.InventoryID = slab.InventoryID;
    }

    /// <summary>
    /// Both dimensions must be strictly positive. A zero length or width makes the row invalid.
    /// </summary>
    public bool Valid
    {
        get
        {
            return (double)this.Length.Value > 0.0 && (double)this.Width.Value > 0.0;
        }
    }

    /// <summary>
    /// A valid row marks its slab changed, so the slab is saved with its new dimensions.
    /// </summary>
    public void CommitChange()
    {
        if (this.Valid)
        {
            this.Slab.SlabHasChanged = true;
        }
    }
}
