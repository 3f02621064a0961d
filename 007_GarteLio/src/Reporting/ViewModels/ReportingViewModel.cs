/*
 * Exposes the report tree and a task-scheduling view model to the reporting view, both built from
 * one set of connection parameters. The constructor subscribes to the model before asking it to
 * populate reports. Scheduling is created last, so price changes raised while populating reach the
 * handler but are dropped by its null checks. After construction, changes to the model's
 * ItemPriceStart and ItemPriceEnd are copied to the scheduling view model's ImportStartAll and
 * ImportEndAll.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using FenreLor;
using static PelleVio.FileHelper;
using Prism.Mvvm;
using Reporting.Models;
using GarteLio.GallevanDatabase;
using Telerik.Reporting;

namespace Reporting.ViewModels;

public class ReportingViewModel : BindableBase
{
  private ConnectionParameters connectionParameters;
  private TaskSchedulingViewModel taskScheduling;
  private bool schedulingEnabled;
  private ReportingModel model;

  public ConnectionParameters ConnectionParameters
  {
    get => this.connectionParameters;
    private set => this.SetProperty<ConnectionParameters>(ref this.connectionParameters, value, nameof (ConnectionParameters));
  }

  public TaskSchedulingViewModel TaskSchedulingViewModel
  {
    get => this.taskScheduling;
  }

  public TreeNode<DirItem> SelectedReport
  {
    get;
    set;
  }

  public ReportSource ReportSource
  {
    get;
  }

  public ReportingViewModel(ConnectionParameters connectionString)
  {
    this.ConnectionParameters = connectionString;
    this.ReportSource = new InstanceReportSource();
    this.model = new ReportingModel();
    this.model.PropertyChanged += new PropertyChangedEventHandler(this.OnModelPropertyChanged);
    this.model.PopulateReports();
    this.taskScheduling = new TaskSchedulingViewModel(connectionString);
  }

  private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    string propertyName = e.PropertyName;
    TaskSchedulingViewModel taskSchedulingViewModel;
    // Property names other than the two price bounds are ignored.
    if (!(propertyName == "ItemPriceStart"))
    {
      if (!(propertyName == "ItemPriceEnd"))
        return;
      taskSchedulingViewModel = this.taskScheduling;
      if (taskSchedulingViewModel == null)
        return;
      taskSchedulingViewModel.ImportEndAll = this.model.ItemPriceEnd;
    }
    else
    {
      taskSchedulingViewModel = this.taskScheduling;
      if (taskSchedulingViewModel == null)
        return;
      taskSchedulingViewModel.ImportStartAll = this.model.ItemPriceStart;
    }
  }

  public bool SchedulingEnabled
  {
    get => this.schedulingEnabled;
    set => this.SetProperty<bool>(ref this.schedulingEnabled, value, nameof (SchedulingEnabled));
  }

  /// <summary>
  /// Reads straight through to the model and raises no notification of its own.
  /// </summary>
  public ObservableCollection<TreeNode<DirItem>> Tree
  {
    get => this.Model.Tree;
  }

  private ReportingModel Model
  {
    get => this.model;
  }
}
