using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>
/// Counter sale: scanned codes fill the cart; the scan box also takes a quantity or the cash part of
/// a mixed payment.
/// </summary>
public partial class PosViewModel(Store store) : ObservableObject
{
    /// <summary>
    /// The last parked sale is recalled first.
    /// </summary>
    private readonly Stack<List<Line>> held = new();

    [ObservableProperty]
    private string scanText = "";

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(QtyCommand))]
    private Line? selectedLine;

    [ObservableProperty]
    private string status = "";

    public ObservableCollection<Line> Lines { get; } = [];

    public decimal Total => Lines.Sum(l => l.Total);

    public void SubmitScan()
    {
        var code = ScanText.Trim();
        // A blank scan changes nothing, not even the status.
        if (code.Length == 0) return;
        var product = store.Find(code);
        if (product is null)
            Status = $"Unknown code {code}";
        else
            SelectedLine = Line.Add(Lines, product);
        ScanText = "";
        CartChanged();
    }

    [RelayCommand(CanExecute = nameof(HasSelectedLine))]
    private void Qty()
    {
        if (!decimal.TryParse(ScanText, out var quantity) || quantity <= 0)
        {
            Status = "Type a quantity above zero";
            return;
        }
        SelectedLine!.Quantity = quantity;
        ScanText = "";
        CartChanged();
    }

    /// <summary>Parks a sale that has lines, or brings back the last parked one into an empty cart.</summary>
    [RelayCommand(CanExecute = nameof(CanHold))]
    private void Hold()
    {
        if (Lines.Count > 0)
        {
            // The lines are copied first, because Clear would otherwise empty the parked list too.
            held.Push([.. Lines]);
            Clear();
            Status = "Sale held";
        }
        else
        {
            // CanHold allows an empty cart here only when a sale is held, so Pop has one to
            // return.
            foreach (var line in held.Pop()) Lines.Add(line);
            Status = "Sale recalled";
        }
        CartChanged();
    }

    [RelayCommand(CanExecute = nameof(HasLines))]
    private void PayCash() => Pay(Total, 0);

    [RelayCommand(CanExecute = nameof(HasLines))]
    private void PayCard() => Pay(0, Total);

    [RelayCommand(CanExecute = nameof(HasLines))]
    private void PayMixed()
    {
        // Both parts must stay above zero: with a total of 6, cash 2 leaves 4 on card. A full cash
        // amount goes through PayCash.
        if (!decimal.TryParse(ScanText, out var cash) || cash <= 0 || cash >= Total)
        {
            Status = "Type a cash amount above zero and below the total";
            return;
        }
        Pay(cash, Total - cash);
    }

    private void Pay(decimal cash, decimal card)
    {
        // Lines are copied before Clear empties the cart.
        store.Sales.Add(new Sale(DateTime.Now, [.. Lines], cash, card));
        store.Save();
        Status = $"Paid {cash + card:0.00}";
        Clear();
        ScanText = "";
        CartChanged();
    }

    private void Clear()
    {
        Lines.Clear();
        SelectedLine = null;
    }

    private bool HasSelectedLine() => SelectedLine is not null;

    private bool HasLines() => Lines.Count > 0;

    private bool CanHold() => Lines.Count > 0 || held.Count > 0;

    /// <summary>
    /// These are the commands whose CanExecute reads the cart or the held stack; Qty follows
    /// SelectedLine instead.
    /// </summary>
    private void CartChanged()
    {
        OnPropertyChanged(nameof(Total));
        HoldCommand.NotifyCanExecuteChanged();
        PayCashCommand.NotifyCanExecuteChanged();
        PayCardCommand.NotifyCanExecuteChanged();
        PayMixedCommand.NotifyCanExecuteChanged();
    }
}
