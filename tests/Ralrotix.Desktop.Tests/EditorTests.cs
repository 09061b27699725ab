using System.Linq;
using System.Threading.Tasks;
using Ralrotix.Desktop.ViewModels;
using Xunit;

namespace Ralrotix.Desktop.Tests;

public class EditorTests
{
    [Fact]
    public async Task InvoiceAddsTheHighlightedSuggestionAndSaves()
    {
        var store = TestStore.Create();
        var invoice = new InvoiceEditorViewModel(store) { ScanText = "b" };
        // Typing opens the suggestion list.
        Assert.True(invoice.IsSuggestionsOpen);
        // Moves the highlight down one before adding.
        invoice.MoveSuggestion(1);

        await invoice.AddScannedAsync();
        Assert.False(invoice.IsSuggestionsOpen);
        Assert.Equal("Butter", invoice.SelectedLine!.Product.Name);
        invoice.SaveCommand.Execute(null);

        var saved = Assert.Single(store.Invoices);
        // The first saved invoice is numbered 1.
        Assert.Equal(1, saved.Number);
        Assert.Equal("Butter", Assert.Single(saved.Lines).Product.Name);
        // Saving empties the editor.
        Assert.Empty(invoice.Lines);
    }

    [Fact]
    public void TransferScanTwiceMakesOneLineOfTwo()
    {
        var transfer = new StockTransferViewModel(TestStore.Create());
        transfer.ScanText = "300";
        transfer.AddScanned();
        transfer.ScanText = "300";
        // The second scan of the same code raises the quantity rather than adding a line.
        transfer.AddScanned();

        Assert.Equal(2, Assert.Single(transfer.Lines).Quantity);
    }

    [Fact]
    public void ScanRulesExactCodeHighlightBoundsAndUnknownText()
    {
        var transfer = new StockTransferViewModel(TestStore.Create()) { ScanText = "400" };
        // "400" is Milk's full code, but Bread is highlighted first.
        Assert.Equal("Bread", transfer.SelectedSuggestion!.Product.Name);
        // Moving past either end stops at the last or first suggestion.
        transfer.MoveSuggestion(8);
        Assert.Equal("Milk", transfer.SelectedSuggestion!.Product.Name);
        transfer.MoveSuggestion(-8);
        Assert.Equal("Bread", transfer.SelectedSuggestion!.Product.Name);

        // An exact code wins over the highlighted suggestion.
        transfer.AddScanned();
        Assert.Equal("Milk", Assert.Single(transfer.Lines).Product.Name);

        transfer.ScanText = "zzz";
        // Unknown text adds nothing and names the text in the status.
        transfer.AddScanned();
        Assert.Single(transfer.Lines);
        Assert.Contains("zzz", transfer.Status);
    }

    [Fact]
    public void LabelsAddFromCodeAndFromSelectedResult()
    {
        var labels = new LabelsViewModel(TestStore.Create()) { Filter = "400" };
        // Adding by exact code and then through AddCommand both land on one Milk line of 2.
        labels.AddFromSearch();
        Assert.Equal("", labels.Filter);
        labels.SelectedResult = labels.Results.Single(p => p.Code == "400");
        labels.AddCommand.Execute(null);
        labels.SelectedResult = labels.Results.Single(p => p.Code == "300");
        labels.AddCommand.Execute(null);

        Assert.Equal(["Milk:2", "Butter:1"], labels.Labels.Select(l => $"{l.Product.Name}:{l.Quantity}"));
    }

    [Fact]
    public void LabelsFilterThatMatchesNothingAddsNothing()
    {
        var labels = new LabelsViewModel(TestStore.Create()) { Filter = "zzz" };
        labels.AddFromSearch();

        Assert.Empty(labels.Labels);
        Assert.Contains("zzz", labels.Status);
    }

    /// <summary>
    /// Saves one invoice, number 1, with one Butter line from code 300.
    /// </summary>
    private static Store StoreWithInvoice()
    {
        var store = TestStore.Create();
        var invoice = new InvoiceEditorViewModel(store) { ScanText = "300" };
        invoice.AddScanned();
        invoice.SaveCommand.Execute(null);
        return store;
    }

    [Fact]
    public async Task ReturnFindsTheSavedInvoiceByNumber()
    {
        // Spaces around the number are ignored.
        var returns = new ReturnEditorViewModel(StoreWithInvoice()) { InvoiceNumber = " 1 " };
        await returns.FindAsync();

        Assert.Equal("Butter", Assert.Single(returns.Lines).Product.Name);
    }

    [Fact]
    public async Task ReturnShowsNothingForAMissingNumber()
    {
        var returns = new ReturnEditorViewModel(StoreWithInvoice()) { InvoiceNumber = "9" };
        await returns.FindAsync();

        Assert.Null(returns.Invoice);
        Assert.Empty(returns.Lines);
        Assert.Contains("9", returns.Status);
    }

    [Fact]
    public void ReturnBrowseAndChooseLoadsTheInvoice()
    {
        var store = StoreWithInvoice();
        var returns = new ReturnEditorViewModel(store);
        returns.BrowseCommand.Execute(null);
        Assert.True(returns.IsBrowsing);

        // Choosing from the list fills in the number, loads the invoice and closes the list.
        returns.SelectedInvoice = store.Invoices[0];

        Assert.Equal("1", returns.InvoiceNumber);
        Assert.Same(store.Invoices[0], returns.Invoice);
        Assert.False(returns.IsBrowsing);
    }
}
