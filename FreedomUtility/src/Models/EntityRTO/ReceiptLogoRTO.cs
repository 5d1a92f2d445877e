/*
 * ReceiptLogoRTO: holds ImageUrl1, ImageUrl2, ImageUrl3, ImageUrl4, ImageUrl5, ImageUrl6, ImageUrl7,
 * ImageUrl8 and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ReceiptLogoRTO
{
    public string ImageUrl1 { get; set; }
    public string ImageUrl2 { get; set; }
    public string ImageUrl3 { get; set; }
    public string ImageUrl4 { get; set; }
    public string ImageUrl5 { get; set; }
    public string ImageUrl6 { get; set; }
    public string ImageUrl7 { get; set; }
    public string ImageUrl8 { get; set; }
    public string ImageUrl9 { get; set; }
    public string ImageUrl10 { get; set; }
    public string ImageUrl11 { get; set; }
    public string ImageUrl12 { get; set; }
}
