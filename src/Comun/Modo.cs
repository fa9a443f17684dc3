/// <summary>
/// Named modes a page can be in, from Ninguno to Update.
/// </summary>
public enum Modo
{
    Ninguno,
    Insertar,
    Editar,
    Lectura,
    Nuevo,
    Default,
    Load,
    Update
}
