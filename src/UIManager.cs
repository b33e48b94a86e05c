/*
 * Keeps the last panel registered for each exact runtime type; TryGetUI matches typeof(T) exactly,
 * so a subclass instance is not found by its base type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps every registered panel by its type.
/// </summary>
public class UIManager : MonoSingle<UIManager>
{
    private readonly Dictionary<Type, UIBase> _uis = new Dictionary<Type, UIBase>();

    public void Register(UIBase ui)
    {
        _uis[ui.GetType()] = ui;
    }

    public bool TryGetUI<T>(out T ui) where T : UIBase
    {
        ui = _uis.TryGetValue(typeof(T), out var found) && found != null ? (T)found : null;
        return ui != null;
    }
}
