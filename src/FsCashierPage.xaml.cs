/*
 * Code-behind for a cashier page that maps function keys to view-model commands. F3 puts the
 * cursor in the search box instead of running a command, and keys without a mapping pass on
 * untouched.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

public partial class FsCashierPage : UserControl
{
    public FsCashierPage()
    {
        InitializeComponent();
    }

    private void Page_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Function-key shortcuts for the whole page.
        if (DataContext is not FsCashierViewModel vm)
        {
            return;
        }

        // Keys other than F2, F6, F8 and F9 give null here. F3 is caught just below, before the
        // null check.
        ICommand? command = e.Key switch
        {
            Key.F2 => vm.ChooseTableCommand,   // Сяда на маса
            Key.F6 => vm.OpenOrdersCommand,    // Поръчки
            Key.F8 => vm.SendCommand,          // Изпрати
            Key.F9 => vm.PayCommand,           // Плати
            _ => null,
        };

        // Search gets focused+selected, not invoked.
        if (e.Key == Key.F3)  // Търсене
        {
            SearchBox.Focus();
            SearchBox.SelectAll();
            e.Handled = true;
            return;
        }

        if (command is null)
        {
            return;
        }

        if (command.CanExecute(null))
        {
            command.Execute(null);
        }

        // Set even when CanExecute is false, so a mapped key is consumed and never reaches the
        // focused control.
        e.Handled = true;
    }
}
