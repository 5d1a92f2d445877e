/*
 * Atributos: holds FechaCreacion, FechaHoraCreacion as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.Retencion.Import;

public class Atributos
{
    public string FechaCreacion { get; set; }
    public string FechaHoraCreacion { get; set; }
}
