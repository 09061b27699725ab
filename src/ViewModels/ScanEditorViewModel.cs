using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>One tile of the suggestion strip under a scan box.</summary>
public record ProductSuggestion(Product Product);

/// <summary>
/// A scan box that suggests products as the user types and adds the scanned or highlighted one to
/// the lines: the invoice editor and the stock transfer share it.
/// </summary>
public abstract partial class ScanEditorViewModel(Store store) : ObservableObject
{
    protected Store Store { get; } = store;

    [ObservableProperty]
    private string scanText = "";

    [ObservableProperty]
    private List<ProductSuggestion> suggestions = [];

    [ObservableProperty]
    private bool isSuggestionsOpen;

    [ObservableProperty]
    private ProductSuggestion? selectedSuggestion;

    [ObservableProperty]
    private Line? selectedLine;

    [ObservableProperty]
    private string status = "";

    public ObservableCollection<Line> Lines { get; } = [];

    public decimal Total => Lines.Sum(l => l.Total);

    // The first match is highlighted, so Enter adds it unless an exact code was scanned.
    partial void OnScanTextChanged(string value)
    {
        Suggestions = value.Trim().Length == 0
            ? []
            : Store.Search(value).Select(p => new ProductSuggestion(p)).ToList();
        IsSuggestionsOpen = Suggestions.Count > 0;
        SelectedSuggestion = Suggestions.FirstOrDefault();
    }

    public void MoveSuggestion(int step)
    {
        if (Suggestions.Count == 0) return;
        var index = SelectedSuggestion is null ? 0 : Suggestions.IndexOf(SelectedSuggestion) + step;
        SelectedSuggestion = Suggestions[Math.Clamp(index, 0, Suggestions.Count - 1)];
    }

    public void CloseSuggestions() => IsSuggestionsOpen = false;

    public void AddScanned()
    {
        var product = Store.Find(ScanText) ?? SelectedSuggestion?.Product;
        if (product is null)
        {
            Status = $"No product matches {ScanText.Trim()}";
            return;
        }
        Add(product);
    }

    public void AddSuggestion(ProductSuggestion suggestion) => Add(suggestion.Product);

    private void Add(Product product)
    {
        SelectedLine = Line.Add(Lines, product);
        // Clearing the text also closes the suggestions.
        ScanText = "";
        Status = "";
        LinesChanged();
    }

    protected virtual void LinesChanged() => OnPropertyChanged(nameof(Total));
}

public partial class InvoiceEditorViewModel(Store store) : ScanEditorViewModel(store)
{
    public Task AddScannedAsync()
    {
        AddScanned();
        return Task.CompletedTask;
    }

    [RelayCommand(CanExecute = nameof(HasLines))]
    private void Save()
    {
        var number = Store.Invoices.Count == 0 ? 1 : Store.Invoices.Max(i => i.Number) + 1;
        Store.Invoices.Add(new Invoice(number, DateTime.Now, [.. Lines]));
        Store.Save();
        Lines.Clear();
        SelectedLine = null;
        LinesChanged();
        Status = $"Invoice {number} saved";
    }

    private bool HasLines() => Lines.Count > 0;

    protected override void LinesChanged()
    {
        base.LinesChanged();
        SaveCommand.NotifyCanExecuteChanged();
    }
}

public class StockTransferViewModel(Store store) : ScanEditorViewModel(store);
