/*
 * ImportacionRetencion: one withholding record as the backend hands it out for the tax authority's
 * import file. The screen stamps the creation Atributos and writes the list to the file; every other
 * field of the record is kept as the backend sent it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Freedom.Utility.Models.Retencion.Import;

public class ImportacionRetencion
{
    public Atributos Atributos { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement> Data { get; set; }
}
