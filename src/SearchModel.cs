/*
 * Parses a comma-separated search description into a serializable struct and writes it back in the
 * same form. The constructor reads up to 22 fields in a fixed order: the four types, the level
 * count, center, direction, radius, angle, rect width, counts and flags, then the merge,
 * attribute-value, range and limit types. GetString emits all 22 in that order, with floats in the
 * invariant culture, so its output can be fed back to the constructor.
 */
using System;
using System.Globalization;
using UnityEngine;

#region Search Model
[System.Serializable]
public struct SearchModel : ISkillModel
{
    public SearchType searchType;

    public SearchRangeType searchRangeType;

    public AttributeType attributeType;

    public SearchLevelType searchLevelType;

    public int searchLevelCount;

    public Vector3 center;

    public Vector3 direction;

    public float radius;

    public float angle;

    public float rectWidth;

    public int CenterHeroCount;

    public int ScreenPercent;

    /// <summary>
    /// Kept as an int read straight from its field, not a bool, so any number written here survives
    /// a GetString round trip.
    /// </summary>
    public int isRandom;

    public int removemyself;

    public MergeType mergeType;

    public SearchAttributeType AttributeValeType;

    public RangeType rangeType;

    public IsLimitAttributeType IsLimitAttribute;

    /// <summary>
    /// A struct constructor must assign every field before it returns; the out arguments of
    /// TryParse and the else branches together do that for all 22.
    /// </summary>
    public SearchModel(string info)
    {
        // An empty string only logs and parsing continues: Split yields one empty field,
        // searchType becomes 0, and every later field takes its fallback.
        if (info == string.Empty)
            Debug.Log("Error search");
        // info must not be null, since Split is called on it directly.
        string[] sarray = info.Split(new char[] { ',' });
        int index = 0;
        // Every field follows this pattern. A present field goes through TryParse, and one that is
        // empty or fails to parse ends as 0, not as the else value; the else value applies only
        // when the string has too few fields.
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            // The int is cast without a range check, so an undefined number becomes an unnamed
            // SearchType value.
            searchType = (SearchType)type;
        }
        else
        {
            searchType = SearchType.None;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            searchRangeType = (SearchRangeType)type;
        }
        else
        {
            searchRangeType = SearchRangeType.None;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            attributeType = (AttributeType)type;
        }
        else
        {
            attributeType = AttributeType.None;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            searchLevelType = (SearchLevelType)type;
        }
        else
        {
            searchLevelType = SearchLevelType.None;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out searchLevelCount);
        }
        else
        {
            // An absent count means 1; a present but unreadable one means 0.
            searchLevelCount = 1;
        }
        index++;
        if (index < sarray.Length)
        {
            // The invariant culture makes '.' the decimal point whatever the device locale,
            // matching what GetString writes.
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out center.x);
        }
        else
        {
            center.x = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out center.y);
        }
        else
        {
            center.y = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out center.z);
        }
        else
        {
            center.z = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out direction.x);
        }
        else
        {
            direction.x = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out direction.y);
        }
        else
        {
            direction.y = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out direction.z);
        }
        else
        {
            direction.z = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out radius);
        }
        else
        {
            radius = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out angle);
        }
        else
        {
            // A missing angle means a full 360. For example, '1,2,0,0,1,0,0,0,0,0,1,3' gives
            // radius 3 and angle 360, while a trailing comma after the 3 gives angle 0.
            angle = 360;
        }
        index++;
        if (index < sarray.Length)
        {
            float value = 0f;
            float.TryParse(sarray[index], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
            rectWidth = value;
        }
        else
        {
            rectWidth = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out CenterHeroCount);
        }
        else
        {
            CenterHeroCount = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out ScreenPercent);
        }
        else
        {
            ScreenPercent = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out isRandom);
        }
        else
        {
            isRandom = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            int.TryParse(sarray[index], out removemyself);
        }
        else
        {
            removemyself = 0;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            mergeType = (MergeType)type;
        }
        else
        {
            mergeType = MergeType.None;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            AttributeValeType = (SearchAttributeType)type;
        }
        else
        {
            AttributeValeType = SearchAttributeType.None;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            rangeType = (RangeType)type;
        }
        else
        {
            // An absent range type falls back to RangeType.Radius rather than a None value.
            rangeType = RangeType.Radius;
        }
        index++;
        if (index < sarray.Length)
        {
            int type = 0;
            int.TryParse(sarray[index], out type);
            IsLimitAttribute = (IsLimitAttributeType)type;
        }
        else
        {
            IsLimitAttribute = IsLimitAttributeType.None;
        }
    }

    /// <summary>
    /// Writes the fields in the constructor's order with enums as their int values, so the result
    /// can be passed back to the constructor.
    /// </summary>
    public string GetString()
    {
        return (int)searchType + ","
        + (int)searchRangeType + ","
        + (int)attributeType + ","
        + (int)searchLevelType + ","
        + searchLevelCount + ","
        + center.x.ToString(CultureInfo.InvariantCulture) + "," + center.y.ToString(CultureInfo.InvariantCulture) + "," + center.z.ToString(CultureInfo.InvariantCulture) + ","
        + direction.x.ToString(CultureInfo.InvariantCulture) + "," + direction.y.ToString(CultureInfo.InvariantCulture) + "," + direction.z.ToString(CultureInfo.InvariantCulture) + ","
        + radius.ToString(CultureInfo.InvariantCulture) + ","
        + angle.ToString(CultureInfo.InvariantCulture) + ","
        + rectWidth.ToString(CultureInfo.InvariantCulture) + ","
        + CenterHeroCount + ","
        + ScreenPercent + ","
        + isRandom + ","
        + removemyself + ","
        + (int)mergeType + ","
        + (int)AttributeValeType + ","
        + (int)rangeType + ","
        + (int)IsLimitAttribute;
    }
}
#endregion
