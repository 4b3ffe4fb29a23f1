namespace PluginsPlaceholder { }
