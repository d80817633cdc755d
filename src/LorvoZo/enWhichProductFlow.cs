namespace LorvoZo;

/// <summary>
/// Which product movements clsWhichProductFlows asks for: the last sales, the cheapest or the
/// dearest sales, or the last purchases.
/// </summary>
public enum enWhichProductFlow : long { Sale_Last = 1, Sale_MostCheap = 2, Sale_MostExpensive = 3, Purchase_Last = 4 }
