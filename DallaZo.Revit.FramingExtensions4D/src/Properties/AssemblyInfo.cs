using System.Runtime.CompilerServices;

// The tests reach the settings rules and tree presets that only the library's own windows call.
[assembly: InternalsVisibleTo("DallaZo.Tests")]
