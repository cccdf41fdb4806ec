namespace Welbelio.GUI;

// A Callback to format a number
public delegate (float factor, string unit) FactorizerDelegate(float value);
