/*
 * Base component for scroll list items: InitView and UpdateView_Index are empty virtual hooks that
 * subclasses override.
 */
using UnityEngine;
public class BaseScrollItem : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
    public virtual void InitView()
    {
        
    }
    public virtual void UpdateView_Index(int id)
    {
        
    }
}
