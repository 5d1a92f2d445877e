/*
 * PostResponse: holds Serial as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Responses;

public class PostResponse
{
    public Guid Serial { get; set; }
}
