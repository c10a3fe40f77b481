// Some scripts write Currency.Gold.Amount with only `using BrivaVia.Lantelin;`, which does not bring a
// nested namespace into scope; this alias makes that name reach the BrivaVia.Lantelin.Currency namespace
// in every file of the project.
global using Currency = BrivaVia.Lantelin.Currency;
