// Stand-in for the community EnumeratedDelegate helper (outside code, not its source), written from its
// one caller: one delegate for each enum value, given in enum order, and the one chosen by name.
using System;

public class EnumeratedDelegate<TEnum, TDelegate> {
    TDelegate[] functions;

    // Starts at the first value's delegate.
    public TDelegate CurrentFunction;

    public EnumeratedDelegate(TDelegate[] functions) {
        this.functions = functions;
        CurrentFunction = functions[0];
    }

    // A name that is no value of TEnum throws.
    public void SetFunctionByName(string name) {
        CurrentFunction = functions[Convert.ToInt32(Enum.Parse(typeof(TEnum), name))];
    }
}
