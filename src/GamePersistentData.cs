/*
 * Serializable record of the player's career: flags, counters, ratings, looks and the three base
 * stats. GameManager holds one instance, and its object survives scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class GamePersistentData {

    public bool AddFree;
    public bool Suplente;
    public bool Capitan;
    public bool Tutorial;
    // Una pocion suma 20 a su stat en minusculas; el partido lo quita al acabar.
    public bool PocionEnergia;
    public bool PocionPotencia;
    public bool PocionPrecision;
    public bool PocionResistencia;

    public int Jornada;
    public int Team;
    public int PeloIndex;
    public int DorsalDerecha;
    public int DorsalIzquierda;
    public int TotalPases;
    public int TotalGoals;
    public int TotalAsistencias;
    public int TotalPartidos;
    public int TotalGanados;
    public int Coins;
    public int GainedCoins;
    public int Edad;

    public float Liderazgo;
    public float XSueldo;
    public float Entrenador;
    public float Aficion;

    public Color Color;
    public string Textura;
    public string Botas;

    public int potencia;
    public int precision;
    public int resistencia;

    /// <summary>
    /// The capitalised properties are read-only and return the lowercase fields unchanged, so a
    /// potion's +20 written to a lowercase field shows through them.
    /// </summary>
    public int Potencia { get { return potencia; } }
    public int Precision { get { return precision; } }
    public int Resistencia { get { return resistencia; } }
}
