/*
 * Declares inspector attributes that only store the conditions for showing or hiding a field. The
 * condition can be a named bool, a named enum field against a value, whether an object reference
 * is empty, or a numeric field compared by a check string. Each attribute also carries optional
 * info text and an invert flag. Derived attributes pass info and invert to the base constructor,
 * and default them to null and false.
 */
using System;
using UnityEngine;

/// <summary>
/// 条件显示. 或隐藏在inspector
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
public class ConditionHideAttributeBase : PropertyAttribute
{
    /// <summary>
    /// Optional extra text passed in by each derived attribute, null when not given.
    /// </summary>
    public string info;
    public bool invert;//反转
    public ConditionHideAttributeBase(string info, bool invert)
    {
        this.info = info;
        this.invert = invert;
    }
}

/// <summary>
/// 当本类(behaviour)的条件满足时显示
/// </summary>
public class ConditionHideBoolAttribute : ConditionHideAttributeBase
{
    public string boolConditionName;
    /// <summary>
    /// The name must match a field on the same behaviour, e.g. ConditionHideBool("banner", false)
    /// on AdsNormalUI.bannerFreshDelta.
    /// </summary>
    public ConditionHideBoolAttribute(string boolConditionName, bool invert = false, string info= null) : base(info, invert)
    {
        this.boolConditionName = boolConditionName;
    }
}

/// <summary>
/// 当本类(behaviour)的条件满足时显示
/// </summary>
public class ConditionHideEnumAttribute : ConditionHideAttributeBase
{
    public string enumConditionName;
    /// <summary>
    /// Both the field name and the value it is compared with are given as strings.
    /// </summary>
    public string enumConditionValue;
    public ConditionHideEnumAttribute(string enumConditionName, string enumConditionValue, bool invert = false, string info=null) : base(info, invert)
    {
        this.enumConditionName = enumConditionName;
        this.enumConditionValue = enumConditionValue;
    }
}

/// <summary>
/// 当某个物体为空或不为空时显示
/// </summary>
public class ConditionHideObjectAttribute : ConditionHideAttributeBase
{
    /// <summary>
    /// Name of the object field whose empty or non-empty state controls visibility, e.g.
    /// "HireButton" on Upgradable.
    /// </summary>
    public string objectConditionName;
    //bool invert=true (ref GameObject) bool 代表   isEmpty
    public ConditionHideObjectAttribute(string objectConditionName, bool invert = false, string info = null) : base(info, invert)
    {
        this.objectConditionName = objectConditionName;
    }
}

/// <summary>
/// 当某个int或float类型大于或小于或等于_根据check，所引用的值时显示
/// </summary>
public class ConditionHide1ParaAttribute : ConditionHideAttributeBase
{
    public string para1;
    /// <summary>
    /// The comparison is passed as a string, alongside the name of the int or float field in para1.
    /// </summary>
    public string check;
    public ConditionHide1ParaAttribute(string Float_Int_Para1, string check, bool invert = false, string info = null) : base(info, invert)
    {
        para1 = Float_Int_Para1;
        this.check = check;
    }
}
