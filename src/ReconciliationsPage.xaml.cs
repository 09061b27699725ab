/*
 * Forwards a double-click to the view model's open command, and does nothing when DataContext is
 * another type or CanExecute returns false.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

/// <summary>Reconciliations list; a double-click opens the reconciliation.</summary>
public partial class ReconciliationsPage : UserControl
{
    public ReconciliationsPage() => InitializeComponent();

    private void Grid_DoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is ReconciliationsViewModel vm && vm.OpenCommand.CanExecute(null)) vm.OpenCommand.Execute(null);
    }
}
