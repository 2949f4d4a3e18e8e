/*
 * Holds a Spanish and an English string table with the same keys. GetString picks the Spanish
 * table only for SystemLanguage.Spanish, and the English one for every other language. Lookups go
 * through the indexer, so a key missing from the chosen table throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Localization {

    /// <summary>
    /// Callers must use the keys exactly as spelled, including Match.Loose, Match.Asistense and
    /// Match.Aficion.3.2. A key added here must also go into the English table.
    /// </summary>
    static readonly Dictionary<string, string> espanol = new Dictionary<string, string> {
        { "Match.Win", "Victoria" },
        { "Match.Loose", "Derrota" },
        { "Match.Draw", "Empate" },
        { "Match.Entrenador.1", "El entrenador está decepcionado" },
        { "Match.Entrenador.2", "El entrenador espera más de ti" },
        { "Match.Entrenador.3", "El entrenador está satisfecho" },
        { "Match.Entrenador.4", "El entrenador está encantado" },
        { "Match.Aficion.1", "La afición te pita" },
        { "Match.Aficion.2", "La afición duda de ti" },
        { "Match.Aficion.3", "La afición ve en ti una promesa" },
        { "Match.Aficion.3.2", "La afición te aplaude" },
        { "Match.Aficion.4", "La afición corea tu nombre" },
        { "Match.Goal", "¡Gol!" },
        { "Match.Asistense", "¡Asistencia!" },
        { "Fichar.Sueldo", "Sueldo" }
    };

    static readonly Dictionary<string, string> ingles = new Dictionary<string, string> {
        { "Match.Win", "Victory" },
        { "Match.Loose", "Defeat" },
        { "Match.Draw", "Draw" },
        { "Match.Entrenador.1", "The coach is disappointed" },
        { "Match.Entrenador.2", "The coach expects more from you" },
        { "Match.Entrenador.3", "The coach is satisfied" },
        { "Match.Entrenador.4", "The coach is delighted" },
        { "Match.Aficion.1", "The fans boo you" },
        { "Match.Aficion.2", "The fans doubt you" },
        { "Match.Aficion.3", "The fans see a promise in you" },
        { "Match.Aficion.3.2", "The fans applaud you" },
        { "Match.Aficion.4", "The fans chant your name" },
        { "Match.Goal", "Goal!" },
        { "Match.Asistense", "Assist!" },
        { "Fichar.Sueldo", "Salary" }
    };

    // Cualquier idioma sin tabla lee el ingles.
    public static string GetString(SystemLanguage idioma, string clave) {
        // For example, GetString(SystemLanguage.French, "Match.Win") returns "Victory", and
        // GetString(SystemLanguage.Spanish, "Match.Draw") returns "Empate".
        return idioma == SystemLanguage.Spanish ? espanol[clave] : ingles[clave];
    }
}
