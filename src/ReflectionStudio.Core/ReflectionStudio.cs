/*
 * Provides small WPF support types: a UserControl base with a do-nothing virtual SetUp taking a
 * parameter dictionary, a disposable that shows the wait cursor on an element until disposed, a
 * Trace error writer and a DataGrid subclass with no members of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ReflectionStudio.Components.UserControls
{
    public class DocumentBase : UserControl
    {
        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}

namespace ReflectionStudio.Core.Helpers
{
    public class LongOperation : IDisposable
    {
        private FrameworkElement element;
        private Cursor oldCursor;
        public LongOperation(FrameworkElement element, string message)
        {
            this.element = element;
            // Saves the old cursor so Dispose can restore it; use this in a using block so the
            // cursor also comes back when the work throws.
            oldCursor = element.Cursor;
            element.Cursor = Cursors.Wait;
        }
        public void Dispose()
        {
            element.Cursor = oldCursor;
        }
    }
}

namespace ReflectionStudio.Core.Events
{
    public static class Tracer
    {
        public static void Error(string message, Exception exception)
        {
            Trace.WriteLine(message, "Error");
            Trace.WriteLine(exception);
        }
    }
}

namespace Labs.Filtering
{
    public class FilteringDataGrid : DataGrid
    {
    }
}
