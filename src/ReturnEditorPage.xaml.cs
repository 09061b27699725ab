/*
 * Sets up keyboard handling. Focus moves to the number input once the control loads. F3 pressed
 * anywhere inside the control runs the browse command through the tunnelling preview event, before
 * any child sees the key. Enter in the number box starts an asynchronous lookup.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

/// <summary>
/// Return editor: Enter in the invoice number box looks the invoice up; F3
/// opens Browse.
/// </summary>
public partial class ReturnEditorPage : UserControl
{
    public ReturnEditorPage()
    {
        InitializeComponent();
        Loaded += (_, _) => NumberInput.Focus();
        PreviewKeyDown += (_, e) =>
        {
            if (e.Key == Key.F3 && DataContext is ReturnEditorViewModel vm && vm.BrowseCommand.CanExecute(null))
            {
                e.Handled = true;
                vm.BrowseCommand.Execute(null);
            }
        };
    }

    private async void Number_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter && DataContext is ReturnEditorViewModel vm)
        {
            e.Handled = true;
            // Enter is still marked handled when the number is blank or whitespace, but no lookup
            // runs then.
            if (vm.InvoiceNumber.Trim().Length > 0)
                await vm.FindAsync();
        }
    }
}
