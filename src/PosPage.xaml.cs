using System.Windows.Controls;
using System.Windows.Input;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

/// <summary>
/// Counter screen. Keeps the scan box focused, so the barcode gun always types
/// into the waiting input (no mouse needed between two scans). The one rule
/// lives in FocusScan; the shortcut handling below is thin view glue, while
/// every command it invokes lives in the ViewModel.
/// </summary>
public partial class PosPage : UserControl
{
    public PosPage()
    {
        InitializeComponent();
        Loaded += (_, _) => FocusScan();
        // Coming back to this page re-focuses the scan box, since focus may have stayed on another
        // screen.
        IsVisibleChanged += (_, e) => { if (e.NewValue is true) FocusScan(); };
    }

    private PosViewModel? Vm => DataContext as PosViewModel;

    /// <summary>
    /// Focus is queued on the dispatcher so it runs after the current layout or key handling
    /// finishes; an immediate Focus can be overridden by whatever takes focus next.
    /// </summary>
    private void FocusScan() => Dispatcher.InvokeAsync(() =>
    {
        // A hidden box cannot take focus, so the call is skipped rather than sent to nowhere.
        if (ScanBox.IsVisible) ScanBox.Focus();
    });

    private void Scan_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter && Vm is { } vm)
        {
            // Handling Enter stops it reaching other handlers once the scan is submitted.
            e.Handled = true;
            vm.SubmitScan();
            FocusScan();
        }
    }

    /// <summary>
    /// F-key shortcuts. The page previews keys on the way down, before the scan
    /// box sees them, so a function key is never typed as scan text.
    /// </summary>
    private void Page_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (Vm is not { } vm) return;

        ICommand? command = e.Key switch
        {
            Key.F9 => vm.PayCashCommand,
            Key.F10 => vm.PayCardCommand,
            Key.F11 => vm.PayMixedCommand,
            Key.F7 => vm.HoldCommand,
            Key.F4 => vm.QtyCommand,
            _ => null,
        };

        // F10 arrives as a system key, so it is mapped to the same command here.
        if (command is null && e.Key == Key.System && e.SystemKey == Key.F10)
            command = vm.PayCardCommand;

        // Keys outside the shortcut map pass through untouched, so ordinary scan text still
        // reaches the box.
        if (command is null) return;

        // The key is handled even when the command cannot run, so a disabled shortcut never leaks
        // into the scan box.
        e.Handled = true;
        if (command.CanExecute(null)) command.Execute(null);
        // Focus returns to the scan box after any shortcut, including dialogs it may have opened.
        FocusScan();
    }
}
