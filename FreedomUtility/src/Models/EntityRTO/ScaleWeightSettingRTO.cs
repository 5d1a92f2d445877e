/*
 * ScaleWeightSettingRTO: holds FlagStartIndex, FlagLength, FlagValue, CodeStartIndex, CodeLength,
 * WeightStartIndex, WeightLength, MeasureId and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ScaleWeightSettingRTO
{
    public int FlagStartIndex { get; set; }
    public int FlagLength { get; set; }
    public decimal FlagValue { get; set; }
    public int CodeStartIndex { get; set; }
    public int CodeLength { get; set; }
    public int WeightStartIndex { get; set; }
    public int WeightLength { get; set; }
    public int MeasureId { get; set; }
    public decimal WeightConverter { get; set; }
}
