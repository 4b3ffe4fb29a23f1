/*
 * Abstract contract for read-only tables of string cells, addressed by zero-based row and column
 * key name, with int and float getters. The protected constructor lets only subclasses create it.
 */
using System;

/**
 * 数据操作基类
 *               get方法： 传入主键获取数据对象，比如 value1,就是获取行号为 1（key=value1所在行号） 的对象(1从0开始) 
 *               num()方法： 获取表中有多少个对象（不包含key行）
 *               keynum()方法： 能获取表中有多少个key
 */
 
public abstract class csvDataParent{

    public abstract void print();
    public abstract String[] getKeyArray();
    public abstract string[,] getDataArray();
    public abstract int num();
    public abstract int keynum();
    public abstract string get(int num, string typeName);
    public abstract int getInt(int num, string typeName);
    public abstract float getFloat(int num, string typeName);



    //保证就不会在外部被构造了
    protected csvDataParent()
    {

    }

    /// <summary>
    /// Private, so subclasses cannot use it; it returns -1 for any name.
    /// </summary>
    private int getTypeNum(String typeName)
    {
        return -1;
    }
}
