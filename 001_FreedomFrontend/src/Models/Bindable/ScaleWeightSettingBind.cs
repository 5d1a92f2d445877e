/*
 * ScaleWeightSettingBind: holds FlagStartIndex, FlagLength, FlagValue, CodeStartIndex, CodeLength,
 * WeightStartIndex, WeightLength, MeasureId and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Carries SerializableAttribute, which serializers that check for it require on this type and, for
/// field-based serialization, on BindableBase as well.
/// </summary>
[System.Serializable]
public class ScaleWeightSettingBind : BindableBase
{
    /// <summary>
    /// The three start-and-length pairs are plain ints stored independently: any value, including
    /// negatives or pairs that overlap, is accepted here, so range checks fall to whatever reads
    /// them.
    /// </summary>
    int _flagStartIndex;
    public int FlagStartIndex
    {
        get
        {
            return _flagStartIndex;
        }
        set
        {
            SetProperty(ref _flagStartIndex, value, "FlagStartIndex");
        }
    }

    int _flagLength;
    public int FlagLength
    {
        get
        {
            return _flagLength;
        }
        set
        {
            SetProperty(ref _flagLength, value, "FlagLength");
        }
    }

    /// <summary>
    /// FlagValue is decimal while the positions and lengths around it are int, so fractional flag
    /// values can be stored.
    /// </summary>
    decimal _flagValue;
    public decimal FlagValue
    {
        get
        {
            return _flagValue;
        }
        set
        {
            SetProperty(ref _flagValue, value, "FlagValue");
        }
    }

    int _codeStartIndex;
    public int CodeStartIndex
    {
        get
        {
            return _codeStartIndex;
        }
        set
        {
            SetProperty(ref _codeStartIndex, value, "CodeStartIndex");
        }
    }

    int _codeLength;
    public int CodeLength
    {
        get
        {
            return _codeLength;
        }
        set
        {
            SetProperty(ref _codeLength, value, "CodeLength");
        }
    }

    int _weightStartIndex;
    public int WeightStartIndex
    {
        get
        {
            return _weightStartIndex;
        }
        set
        {
            SetProperty(ref _weightStartIndex, value, "WeightStartIndex");
        }
    }

    int _weightLength;
    public int WeightLength
    {
        get
        {
            return _weightLength;
        }
        set
        {
            SetProperty(ref _weightLength, value, "WeightLength");
        }
    }

    /// <summary>
    /// MeasureId starts at 0 on a new instance, like every int here, so 0 cannot be told apart from
    /// a value that was never set.
    /// </summary>
    int _measureId;
    public int MeasureId
    {
        get
        {
            return _measureId;
        }
        set
        {
            SetProperty(ref _measureId, value, "MeasureId");
        }
    }

    /// <summary>
    /// WeightConverter is a decimal starting at 0; the class only stores it and applies it to
    /// nothing.
    /// </summary>
    decimal _weightConverter;
    public decimal WeightConverter
    {
        get
        {
            return _weightConverter;
        }
        set
        {
            SetProperty(ref _weightConverter, value, "WeightConverter");
        }
    }
}
