/*
 * Contract for an item function content: enable, start and disable hooks, a type, a width and
 * offsets, and a method for data changes.
 */
using UnityEngine;

public interface IItemFunc
{
    void InitEnable();

    void InitStart();

    void InitDisable();

    GameObject Content { get; }

    ItemFuncType ItemFuncType { get; }

    int Width { get; }

    int offsetX { get; }

    int offsetY { get; }

    void ChangeData(params object[] args);
}
