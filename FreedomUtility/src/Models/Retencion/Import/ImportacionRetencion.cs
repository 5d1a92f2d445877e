/*
 * ImportacionRetencion: holds Atributos as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.Retencion.Import;

public class ImportacionRetencion
{
    public Atributos Atributos { get; set; }
}
