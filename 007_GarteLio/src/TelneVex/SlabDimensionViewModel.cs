/*
 * Wraps each DBSlab in a SlabViewModel and exposes a Valid flag that is true only when every row
 * is valid. Each row's Valid change is raised again as this model's Valid change, so bindings to
 * the dialog-wide flag refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GarteLio;
using GarteLio.GallevanDatabase;
using Prism.Commands;
using Prism.Mvvm;
using GarviZo;
namespace TelneVex;

public class SlabDimensionViewModel : BindableBase
{
    private List<SlabViewModel> slabList;

    public SlabDimensionViewModel(List<DBSlab> slabs)
    {
        this.Slabs = new List<SlabViewModel>();
        foreach (DBSlab slab in slabs)
        {
            SlabViewModel slabViewModel = new SlabViewModel(slab);
            slabViewModel.PropertyChanged += new PropertyChangedEventHandler(this.Slab_PropertyChanged);
            this.Slabs.Add(slabViewModel);
        }
    }

    private void Slab_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Valid")
        {
            this.RaisePropertyChanged(nameof(this.Valid));
        }
    }

    public bool Valid
    {
        get
        {
            // An empty slab list gives true, because All holds when there are no elements.
            return this.Slabs.All((SlabViewModel s) => s.Valid);
        }
    }

    public List<SlabViewModel> Slabs
    {
        get
        {
            return this.slabList;
        }
        private set
        {
            this.slabList = value;
        }
    }
}
