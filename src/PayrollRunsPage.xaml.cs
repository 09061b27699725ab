/*
 * Forwards a double-click to the view model's open command, doing nothing when DataContext is
 * another type or CanExecute returns false.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

/// <summary>Runs list; a double-click opens the run.</summary>
public partial class PayrollRunsPage : UserControl
{
    public PayrollRunsPage() => InitializeComponent();

    private void Grid_DoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is PayrollRunsViewModel vm && vm.OpenCommand.CanExecute(null)) vm.OpenCommand.Execute(null);
    }
}
