/*
 * View model contract: reset state, load data from a keyed dictionary, and raise RefreshView.
 */
using System;
using System.Collections.Generic;

namespace GARDANIA.RegoCheck.Core.ViewModels
{
    public interface IViewModel
    {
        void ResetState();
        void InitializeData(IDictionary<string, object> data);
        event EventHandler RefreshView;
    }
}
