// A plain callback with no arguments (pool events, weapon fire, dialogue buttons).
public delegate void SimpleDelegate();
