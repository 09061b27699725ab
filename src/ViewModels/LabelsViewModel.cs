using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>Picks products from a search and counts how many labels of each to print.</summary>
public partial class LabelsViewModel(Store store) : ObservableObject
{
    [ObservableProperty]
    private string filter = "";

    [ObservableProperty]
    private List<Product> results = store.Search("");

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(AddCommand))]
    private Product? selectedResult;

    [ObservableProperty]
    private string status = "";

    public ObservableCollection<Line> Labels { get; } = [];

    partial void OnFilterChanged(string value) => Results = store.Search(value);

    [RelayCommand(CanExecute = nameof(HasResult))]
    private void Add() => Line.Add(Labels, SelectedResult!);

    private bool HasResult() => SelectedResult is not null;

    public void AddFromSearch()
    {
        // An exact code wins; otherwise the first search result, so partial text still adds a
        // product.
        var product = store.Find(Filter) ?? Results.FirstOrDefault();
        if (product is null)
        {
            // The filter is kept so the text can be corrected.
            Status = $"No product matches {Filter}";
            return;
        }
        Line.Add(Labels, product);
        // Clearing the filter also brings back every product in Results.
        Filter = "";
        Status = "";
    }
}
