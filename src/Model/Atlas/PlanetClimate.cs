/*
 * Describes one climate entry: a PlanetStatus, a float chance, an int minimum and maximum
 * duration, and a map from VarType to double values, serialized by ZeroFormatter under Index keys
 * 0 to 4. It derives from Document rather than CfgDoc and has no UpdateRepository of its own.
 * CfgPlanet.climates holds a list of these entries and serializes them inline.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Newtonsoft.Json;


namespace Model.Atlas
{
    [ZeroFormattable]
    public class PlanetClimate : Document
    {
        
        PlanetStatus _status;
        [Index(0)]
        public virtual PlanetStatus status
        {
            get { return _status;}
            set { this.SetDelayedProperty(ref _status, value); }
        }
        
        float _chance;
        [Index(1)]
        public virtual float chance
        {
            get { return _chance;}
            set { this.SetDelayedProperty(ref _chance, value); }
        }
        
        /// <summary>
        /// durationMin and durationMax are set independently, and nothing here keeps durationMin at
        /// or below durationMax.
        /// </summary>
        int _durationMin;
        [Index(2)]
        public virtual int durationMin
        {
            get { return _durationMin;}
            set { this.SetDelayedProperty(ref _durationMin, value); }
        }
        
        int _durationMax;
        [Index(3)]
        public virtual int durationMax
        {
            get { return _durationMax;}
            set { this.SetDelayedProperty(ref _durationMax, value); }
        }
        
        
        Dictionary<VarType, double> _vals;
        [Index(4)]
        public virtual Dictionary<VarType, double> vals
        {
            get { return _vals;}
            set { this.SetDelayedProperty(ref _vals, value); }
        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, PlanetClimate>();
        }
    }
}
