/*
 * Data classes a questionnaire is deserialized into: categories that hold questions, each question
 * with answers, recommendations, a weight and a selected answer.
 */
namespace OpenReady;

/// <summary>
/// Programski model, v katerega JSON konfiguracijo deserializiramo.
/// </summary>
public class VprasalnikModel
{
    public List<Kategorija> Kategorije { get; set; } = new();
}

public class Kategorija
{
    public int Id { get; set; }
    public string Ime { get; set; } = string.Empty;
    public List<Vprasanje> Vprasanja { get; set; } = new();
}

public class Vprasanje
{
    public string Id { get; set; } = string.Empty;
    public string Podnaslov { get; set; } = string.Empty;
    public string Besedilo { get; set; } = string.Empty;
    public List<string> Priporocila { get; set; } = new();
    public List<string> Odgovori { get; set; } = new();
    
    
    /// <summary>
    /// Weight is 2 whenever the data gives no value.
    /// </summary>
    public int Utez { get; set; } = 2;
    /// <summary>
    /// -1 is outside every index of Odgovori, so a new question refers to no answer until one is
    /// chosen.
    /// </summary>
    public int IzbranOdgovorIndex { get; set; } = -1;

    public bool JePoMeri { get; set; } = false;
}
