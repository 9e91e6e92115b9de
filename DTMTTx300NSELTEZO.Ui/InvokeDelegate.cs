/*
 * Declares a parameterless void delegate visible only inside this assembly, with
 * missing-XML-comment warnings turned off around it.
 */
#pragma warning disable 1591

namespace DTMTTx300NSELTEZO.Ui {
    internal delegate void InvokeDelegate();
}

#pragma warning restore 1591
