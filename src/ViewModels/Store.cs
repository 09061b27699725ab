using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>
/// The company's data, kept in one JSON file: Load reads it, Save writes it back.
/// </summary>
public class Store
{
    private static readonly JsonSerializerOptions Options = new() { WriteIndented = true };
    /// <summary>
    /// Set only by Load and used by Save; as a private field it is not written to the file.
    /// </summary>
    private string path = "";

    /// <summary>
    /// Init setters let the JSON reader fill the collections on load.
    /// </summary>
    public ObservableCollection<Product> Products { get; init; } = [];
    public ObservableCollection<Sale> Sales { get; init; } = [];
    public ObservableCollection<string> Tables { get; init; } = [];
    public ObservableCollection<Order> Orders { get; init; } = [];
    public ObservableCollection<Invoice> Invoices { get; init; } = [];
    public ObservableCollection<User> Users { get; init; } = [];
    public ObservableCollection<JournalEntry> JournalEntries { get; init; } = [];
    public ObservableCollection<PayrollRun> PayrollRuns { get; init; } = [];
    public ObservableCollection<WorkOrder> WorkOrders { get; init; } = [];
    public ObservableCollection<Reconciliation> Reconciliations { get; init; } = [];

    public static Store Load(string path)
    {
        // A missing file, or one holding JSON null, gives an empty store.
        var store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new() : new();
        store.path = path;
        return store;
    }

    public void Save()
    {
        // GetFullPath makes sure a bare file name still yields a folder to create.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
        // The whole file is rewritten on every save.
        File.WriteAllText(path, JsonSerializer.Serialize(this, Options));
    }

    /// <summary>
    /// Exact, case-sensitive match; only the given code is trimmed, not the stored codes.
    /// </summary>
    public Product? Find(string code) => Products.FirstOrDefault(p => p.Code == code.Trim());

    // Blank text matches every product.
    public List<Product> Search(string text)
    {
        text = text.Trim();
        // Either code or name, ignoring case, so "mil" finds Milk.
        return Products.Where(p => p.Code.Contains(text, StringComparison.OrdinalIgnoreCase)
            || p.Name.Contains(text, StringComparison.OrdinalIgnoreCase)).ToList();
    }
}

/// <summary>
/// Records compare by value, so a loaded product equals the saved one.
/// </summary>
public record Product(string Code, string Name, decimal Price)
{
    // Lists and grids show a product by its name.
    public override string ToString() => Name;
}

public record Sale(DateTime Date, List<Line> Lines, decimal Cash, decimal Card);

/// <summary>A food-service order: its table, its lines and how many of them the kitchen already has.</summary>
public partial class Order : ObservableObject
{
    [ObservableProperty]
    private string? table;

    /// <summary>
    /// This is how many of Lines the kitchen has; HasUnsentLines compares Lines.Count against it.
    /// </summary>
    [ObservableProperty]
    private int sent;

    public ObservableCollection<Line> Lines { get; init; } = [];
}

public record Invoice(int Number, DateTime Date, List<Line> Lines);

public record User(string Name, string PasswordHash);

public record JournalEntry(int Number, DateTime Date, string Description, List<JournalLine> Lines);

public record JournalLine(string Account, decimal Debit, decimal Credit);

public record PayrollRun(string Period, List<Payslip> Payslips);

public record Payslip(string Employee, decimal Gross, decimal Net);

public record WorkOrder(int Number, DateTime Date, string Description, string Status);

public record Reconciliation(string Account, decimal StatementBalance, List<BookLineRow> Books);

public record BookLineRow(DateTime Date, string Description, decimal Amount);
