/*
 * Builds the template and feature drawing libraries, with thumbnails, for a quote screen, and
 * forwards open-drawing requests to the shared QuoteModel. Both libraries reload whenever the
 * model's TemplateDirectory changes. Templates come from that directory and features from
 * LibraryInstallDirectory. Opening a drawing works by setting values on the model and raising its
 * notifications, so listeners to the model carry out the command. Only OpenTemplate receives a
 * command here.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ValtaVel;
using PelleVio;
using Prism.Mvvm;
using SSQuote.Commands;

namespace SSQuote.Model;

public sealed class IOViewModel : BindableBase, IDisposable
{
  private QuoteModel model;
  private ObservableCollection<FileObjectWithThumbnail> libraryTemplateCollection;
  private ObservableCollection<FileObjectWithThumbnail> libraryFeatureCollection;
  private FileObjectWithThumbnail selectedLibraryTemplate;
  private ICommand openTemplate;
  private ICommand blankTemplate;
  private bool disposed;

  public ObservableCollection<FileObjectWithThumbnail> LibraryTemplateCollection
  {
    get => this.libraryTemplateCollection;
    set => this.SetProperty<ObservableCollection<FileObjectWithThumbnail>>(ref this.libraryTemplateCollection, value, nameof (LibraryTemplateCollection));
  }

  public ObservableCollection<FileObjectWithThumbnail> LibraryFeatureCollection
  {
    get => this.libraryFeatureCollection;
    set => this.SetProperty<ObservableCollection<FileObjectWithThumbnail>>(ref this.libraryFeatureCollection, value, nameof (LibraryFeatureCollection));
  }

  public FileObjectWithThumbnail SelectedLibraryTemplate
  {
    get => this.selectedLibraryTemplate;
    set => this.SetProperty<FileObjectWithThumbnail>(ref this.selectedLibraryTemplate, value, nameof (SelectedLibraryTemplate));
  }

  private FileObjectWithThumbnail selectedLibraryFeature;

  public FileObjectWithThumbnail SelectedLibraryFeature
  {
    get => this.selectedLibraryFeature;
    set => this.SetProperty<FileObjectWithThumbnail>(ref this.selectedLibraryFeature, value, nameof (SelectedLibraryFeature));
  }

  public IOViewModel(QuoteModel model)
  {
    this.model = model ?? throw new ArgumentNullException(nameof(model));
    this.model.PropertyChanged += OnModelPropertyChanged;
    InitializeCommands();
  }

  private void OnModelPropertyChanged(
    object sender,
    System.ComponentModel.PropertyChangedEventArgs e)
  {
    HandlePropertyChanged(e.PropertyName);
  }

  internal void HandlePropertyChanged(
    string propertyName)
  {
    // Only TemplateDirectory triggers a reload. This method is internal and can also be called
    // directly with a property name.
    if (!(propertyName == "TemplateDirectory"))
      return;
    this.LoadLibrary();
  }

  private void InitializeCommands()
  {
    this.openTemplate = new OpenDXFCommand(this);
  }

  private void LoadLibrary()
  {
    // Old feature entries are disposed and dropped before reloading. The template collection is
    // not disposed here; it is replaced only when new templates are found.
    if (this.LibraryFeatureCollection != null)
    {
      foreach (FileObjectWithThumbnail fileObjectWithThumbnail in this.LibraryFeatureCollection)
      {
        fileObjectWithThumbnail.Dispose();
      }
      this.LibraryFeatureCollection.Clear();
      this.LibraryFeatureCollection = null;
    }
    // If the directory is empty, missing or holds no drawings, the method skips to the final
    // notifications, leaving features null and the previous templates in place.
    if (!string.IsNullOrEmpty(this.model.TemplateDirectory) && Directory.Exists(this.model.TemplateDirectory))
    {
      FileObjectWithThumbnailCollection andThumbnails = FileObjectWithThumbnailCollection.CreateFromFilePathAndThumbnails(this.model.TemplateDirectory, "*.dwg|*.dxf");
      if (andThumbnails != null && andThumbnails.Count > 0)
      {
        // The ObservableCollection constructor enumerates this Select immediately. Every template
        // is therefore reset to unprocessed, allowed to generate a thumbnail and tagged with
        // SlabInfo right away.
        this.LibraryTemplateCollection = new ObservableCollection<FileObjectWithThumbnail>(andThumbnails.Select<FileObjectWithThumbnail, FileObjectWithThumbnail>(r =>
        {
          r.IsProcessed = false;
          r.CanGenerateThumbnail = true;
          r.Tag = this.model.SlabInfo;
          return r;
        }));
        FileObjectWithThumbnailCollection libraryFiles = FileObjectWithThumbnailCollection.CreateFromFilePathAndThumbnails(this.model.LibraryInstallDirectory, "*.dwg|*.dxf");
        FileObjectWithThumbnailCollection featureFiles = new FileObjectWithThumbnailCollection();
        bool featureFound = false;
        if (libraryFiles != null && libraryFiles.Count > 0)
        {
          foreach (FileObjectWithThumbnail fileObjectWithThumbnail in libraryFiles)
          {
            // Names containing Cutout, in any case, are excluded from features; for example,
            // SlabCutout.dxf is skipped while EdgeRadius.dxf is kept.
            if (fileObjectWithThumbnail.FileName.IndexOf("Cutout", StringComparison.InvariantCultureIgnoreCase) < 0)
            {
              featureFiles.Add(fileObjectWithThumbnail);
              featureFound = true;
            }
          }
          this.LibraryFeatureCollection = new ObservableCollection<FileObjectWithThumbnail>(featureFiles.Select<FileObjectWithThumbnail, FileObjectWithThumbnail>(r =>
          {
            r.IsProcessed = false;
            r.CanGenerateThumbnail = true;
            r.Tag = this.model.SlabInfo;
            return r;
          }));
          // Clearing the temporary collections does not touch the items already copied into
          // LibraryFeatureCollection.
          libraryFiles.Clear();
          featureFiles.Clear();
        }
        // When no feature file qualified, the method returns without raising the two notifications
        // at its end.
        if (!featureFound)
          return;
        // A thickness that is zero, negative or double.MinValue becomes 3.0. For example, a
        // thickness of 0 yields 3.0, while 2.5 is kept as 2.5.
        double thickness = this.model.Thickness <= 0.0 || this.model.Thickness == double.MinValue ? 3.0 : this.model.Thickness;
        foreach (FileObjectWithThumbnail fileObjectWithThumbnail in this.LibraryFeatureCollection)
        {
          // Features named with radius or chamfer are tagged with the thickness; all other
          // features keep SlabInfo as their tag.
          if (fileObjectWithThumbnail.FileName.CaseInsensitiveContains("radius"))
            fileObjectWithThumbnail.Tag = thickness;
          else if (fileObjectWithThumbnail.FileName.CaseInsensitiveContains("chamfer"))
            fileObjectWithThumbnail.Tag = thickness;
          else
            fileObjectWithThumbnail.Tag = this.model.SlabInfo;
          fileObjectWithThumbnail.IsProcessed = false;
        }
      }
    }
    // Raised even when nothing loaded, so bindings reread both collections, including a feature
    // list that may now be null.
    this.RaisePropertyChanged("LibraryTemplateCollection");
    this.RaisePropertyChanged("LibraryFeatureCollection");
  }

  public ICommand OpenTemplate
  {
    get => this.openTemplate;
    set => this.SetProperty<ICommand>(ref this.openTemplate, value, nameof (OpenTemplate));
  }

  public ICommand BlankTemplate
  {
    get => this.blankTemplate;
    set => this.SetProperty<ICommand>(ref this.blankTemplate, value, nameof (BlankTemplate));
  }

  /// <summary>
  /// Only marks the instance disposed and suppresses finalization. It does not unsubscribe from the
  /// model or dispose the library entries.
  /// </summary>
  public void Dispose()
  {
    this.disposed = true;
    this.Dispose(true);
  }

  public bool Disposed
  {
    get => this.disposed;
  }

  private void Dispose(bool disposing) => GC.SuppressFinalize(this);

  private void Close() => this.Dispose();

  /// <summary>
  /// All three values are set on the model before either notification is raised, so a listener
  /// reacting to either name sees the complete request. PerformNewItem is announced first.
  /// </summary>
  internal void RequestOpenDxf()
  {
    this.model.IsHandled = true;
    this.model.PerformCommand = Commands.OpenDXFCommand;
    this.model.PerformNewItem = NewItem.SlabPart;
    XamlExtensions.RaisePropertyChanged(this.model, "PerformNewItem");
    XamlExtensions.RaisePropertyChanged(this.model, "PerformCommand");
  }
}
