// Stand-in for the browser's localStorage, which no browser here provides. It answers the
// localStorage.getItem and localStorage.setItem calls that Blazored.LocalStorage makes through
// IJSRuntime from an in-memory dictionary of strings.
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MetraCommuter.Stubs
{
    public class BrowserLocalStorage : IJSRuntime
    {
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args)
        {
            return InvokeAsync<TValue>(identifier, CancellationToken.None, args);
        }

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args)
        {
            string key = (string)args[0];
            switch (identifier)
            {
                case "localStorage.getItem":
                    // A key never set reads as null, as in the browser.
                    _items.TryGetValue(key, out string value);
                    return new ValueTask<TValue>((TValue)(object)value);
                case "localStorage.setItem":
                    _items[key] = (string)args[1];
                    return new ValueTask<TValue>(default(TValue));
                default:
                    throw new NotSupportedException(identifier);
            }
        }
    }
}
