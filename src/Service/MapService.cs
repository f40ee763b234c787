/*
 * Builds an in-memory graph of planets and two-way paths from configuration and finds shortest
 * routes over it with a Dijkstra-style search that will not pass through planets above a level
 * limit. It then turns a found route into action-point costs, travel times and the ship's position
 * part-way along the route, and it wraps the server requests for travel, smuggling, aborting,
 * leaderboards and planet data. LoadData fills nodeDict once, and every search writes its
 * distances and predecessors into those shared Node objects. OutputRoute and PrintRoute read back
 * whatever the most recent search left there, so they must run right after FindRoute or
 * FindRouteMaxPlayerLevel. The static request helpers set status on the lazily created singleton
 * when a response arrives.
 */
using Model;
using Model.Atlas;
using Model.Game;
using Model.Multiplayer;
using Model.SubMap;
using Stores;
using System;
using System.Collections.Generic;
using System.Linq;
using ViewModel;
using UnityEngine;

namespace Service
{
    /// <summary>
    /// All searches work on the same Node objects in nodeDict, so two searches that interleave
    /// would overwrite each other's distances and predecessors.
    /// </summary>
    public class MapService : BaseService
    {
        /// <summary>
        /// One directed edge of the graph. LoadData creates two of these for each configured path,
        /// one in each direction, with the same distance and with the endpoint names copied from
        /// the nodes.
        /// </summary>
        public class Route
        {
            public string from;
            public string fromName;
            public string to;
            public string toName;
            public float distance;
        }

        /// <summary>
        /// A planet vertex together with the search state that each search resets. levelReq decides
        /// whether the search may expand this node.
        /// </summary>
        public class Node
        {
            public string planetId;
            public string name;
            public List<Route> routes;
            /// <summary>
            /// Cumulative distance from the search start along the best path found so far. It
            /// becomes final once visited is set.
            /// </summary>
            public float tentativeDistance;
            public bool visited;
            /// <summary>
            /// Predecessor on the best known path, or null while the node is unreached. When a
            /// route starts and ends on the same planet, the start node points to itself so that
            /// OutputRoute's walk stops at once.
            /// </summary>
            public Node from;
            public int levelReq;
        }

        private string _status = String.Empty;
        /// <summary>
        /// Keyed by the ordered (from, to) pair. If the configuration lists the same pair twice,
        /// the dictionary keeps the last entry but the node's routes list gets both edges appended.
        /// </summary>
        private Dictionary<ViewModel.Tuple<string, string>, Route> routeDict;
        private Dictionary<string, Node> nodeDict;
        private bool loaded;
        /// <summary>
        /// Created on the first read of instance, and that first read also loads the graph.
        /// </summary>
        static private MapService _instance;

        private Node currentNode;

        public MapService()
        {

        }

        /// <summary>
        /// The first access constructs the service and calls LoadData, so static helpers that set
        /// instance.status also trigger the graph build if it has not happened yet.
        /// </summary>
        public static MapService instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MapService();
                    _instance.LoadData();
                }
                return _instance;
            }
        }

        public string status
        {
            get { return _status; }
            set { this.SetProperty(ref _status, value, () => status); }
        }

        /// <summary>
        /// Returns early once loaded. A lookup of an unknown planet id in nodeDict throws
        /// KeyNotFoundException, so every path endpoint must exist in the planet configuration.
        /// </summary>
        public void LoadData()
        {
            if (loaded) return;

            var cfgPlanetsDict = RepositoryDao<CfgPlanet>.GetAll();
            var pathDict = RepositoryDao<CfgPath>.GetAll();
            var subMapDict = RepositoryDao<CfgSubMap>.GetAll();
            nodeDict = new Dictionary<string, Node>();
            foreach (var t in cfgPlanetsDict)
            {
                string key = t.Value.repoId;
                nodeDict[key] = new Node()
                {
                    planetId = t.Value.repoId,
                    name = t.Value.name,
                    tentativeDistance = 1000000f,
                    routes = new List<Route>(),
                    visited = false,
                    levelReq = t.Value.levelReq
                };
            }

            routeDict = new Dictionary<ViewModel.Tuple<string, string>, Route>();
            foreach (var t in pathDict)
            {
                // Forward edge, added to the source planet's adjacency list.
                var tuple = new ViewModel.Tuple<string, string>(t.Value.from, t.Value.to);
                routeDict[tuple] = new Route()
                {
                    from = t.Value.from,
                    fromName = nodeDict[t.Value.from].name,
                    to = t.Value.to,
                    toName = nodeDict[t.Value.to].name,
                    distance = t.Value.dist
                };
                nodeDict[t.Value.from].routes.Add(routeDict[tuple]);

                // Reverse edge with the same distance, which makes every configured path
                // travelable both ways.
                tuple = new ViewModel.Tuple<string, string>(t.Value.to, t.Value.from);
                routeDict[tuple] = new Route()
                {
                    from = t.Value.to,
                    fromName = nodeDict[t.Value.to].name,
                    to = t.Value.from,
                    toName = nodeDict[t.Value.from].name,
                    distance = t.Value.dist
                };
                nodeDict[t.Value.to].routes.Add(routeDict[tuple]);
            }

            // loaded is set only when at least one planet exists, so with an empty configuration a
            // later call rebuilds both dictionaries.
            if (cfgPlanetsDict.Count() > 0)
            {
                loaded = true;
            }
        }

        /// <summary>
        /// Same search as FindRoute, but with the level limit fixed at 100 instead of the player's
        /// level, so only planets whose levelReq is above 100 block the route.
        /// </summary>
        public CfgRoute FindRouteMaxPlayerLevel(string from, string to)
        {
            int fromPlayerLevel = 100;

            // Clears the state left by the previous search. Without this, stale visited flags and
            // predecessors would end the walk early or give wrong paths.
            foreach (var t in nodeDict)
            {
                t.Value.tentativeDistance = float.MaxValue;
                t.Value.visited = false;
                t.Value.from = null;
            }
            nodeDict[from].tentativeDistance = 0;

            // When start and target are the same, the start links to itself. OutputRoute then
            // returns two identical entries with leg distances 0 and 0 and a totalDist of 0.
            if (from == to)
            {
                nodeDict[from].from = nodeDict[from];
            }
            else
            {
                FindRouteRecursive(from, to, fromPlayerLevel);
            }

            return OutputRoute(from, to);
        }

        /// <summary>
        /// Runs the search limited to the player's current level and returns the route read back by
        /// OutputRoute.
        /// </summary>
        public CfgRoute FindRoute(string from, string to)
        {
            int playerLevel = GameAccountService.GetCurrentLevel();

            foreach (var t in nodeDict)
            {
                t.Value.tentativeDistance = float.MaxValue;
                t.Value.visited = false;
                t.Value.from = null;
            }
            nodeDict[from].tentativeDistance = 0;

            if (from == to)
            {
                nodeDict[from].from = nodeDict[from];
            }
            else
            {
                FindRouteRecursive(from, to, playerLevel);
            }

            return OutputRoute(from, to);
        }

        /// <summary>
        /// Walks the predecessor chain from the target back to the start, prepending each node.
        /// Example with legs A-B 3 and B-C 4, from A to C: the path is [A,B,C], dist is [0,3,4] and
        /// totalDist is 7. If the target was never reached, the walk stops at once and the result
        /// holds only the target, with totalDist float.MaxValue.
        /// </summary>
        public CfgRoute OutputRoute(string from, string to)
        {
            var path = new List<Node>();

            var node = nodeDict[to];
            path.Insert(0, node);

            bool complete = true;
            // The Node objects are compared by reference, so the walk ends on reaching the exact
            // start object in nodeDict.
            while (node.from != nodeDict[from])
            {
                if (node.from != null)
                {
                    node = node.from;
                    path.Insert(0, node);

                }
                else
                {
                    // A null predecessor means the chain is broken. The start is then not
                    // prepended, and the result holds only the partial chain that was found.
                    complete = false;
                    break;
                }
            }

            if (complete)
            {
                path.Insert(0, nodeDict[from]);
            }

            CfgRoute cfgRoute = new CfgRoute();
            cfgRoute.fromId = from;
            cfgRoute.fromName = nodeDict[from].name;
            cfgRoute.toId = to;
            cfgRoute.toName = nodeDict[to].name;
            cfgRoute.planetIds = new string[path.Count];
            cfgRoute.planetNames = new string[path.Count];
            cfgRoute.dist = new float[path.Count];
            for (int i = 0; i < path.Count; i++)
            {
                cfgRoute.planetIds[i] = path[i].planetId;
                cfgRoute.planetNames[i] = path[i].name;
                if (i == 0)
                {
                    // For a complete route this is the start node's distance, which is 0.
                    cfgRoute.dist[i] = path[i].tentativeDistance;
                }
                else
                {
                    // Per-leg length, taken as the difference between consecutive cumulative
                    // distances. For example, 7 - 3 = 4 for the B-to-C leg.
                    cfgRoute.dist[i] = path[i].tentativeDistance - path[i - 1].tentativeDistance;
                }
            }
            cfgRoute.totalDist = nodeDict[to].tentativeDistance;

            return cfgRoute;
        }

        /// <summary>
        /// Builds text such as "A &gt; B &gt; C &gt; dist:7" from the last search's chain. Unlike
        /// OutputRoute, it prepends the start even when the chain is broken.
        /// </summary>
        public void PrintRoute(string from, string to)
        {
            var path = new List<Node>();
            var node = nodeDict[to];
            path.Insert(0, node);
            while (node.from != nodeDict[from])
            {
                if (node.from != null)
                {
                    node = node.from;
                    path.Insert(0, node);
                }
                else
                {
                    break;
                }
            }
            path.Insert(0, nodeDict[from]);
            string log = string.Empty;
            foreach (var t in path)
            {
                log = log + t.name + " > ";
            }
            log = log + "dist:" + nodeDict[to].tentativeDistance.ToString();
        }

        /// <summary>
        /// Performs one Dijkstra step per call: relax every edge out of the current node, mark it
        /// visited, stop if the target is now final, and otherwise recurse into the closest
        /// unvisited node allowed by the level limit. Recursion depth grows with the number of
        /// reachable nodes. The start node is always expanded whatever its own levelReq.
        /// </summary>
        private void FindRouteRecursive(string startPlanetId, string endPlanetId, int playerLevel)
        {
            currentNode = nodeDict[startPlanetId];
            foreach (var route in nodeDict[startPlanetId].routes)
            {
                CalculateDist(currentNode, nodeDict[route.to], route);
            }
            currentNode.visited = true;
            // Once the target is visited its distance can no longer improve, so the search stops
            // early.
            if (nodeDict[endPlanetId].visited)
            {
                return;
            }

            // Nodes with a distance of 1000000 or more are never chosen. This includes unreached
            // nodes, whose distance is float.MaxValue, so the recursion ends when nothing
            // reachable remains.
            float minDist = 1000000f;
            Node candidate = null;
            foreach (var node in nodeDict)
            {
                var route = node.Value;
                if (route.visited == false)
                {
                    // A planet above the level limit is never expanded, so no route passes through
                    // it. It can still receive a distance and predecessor from a neighbour's
                    // relaxation, which means it can still end a route as the target.
                    if (route.tentativeDistance < minDist && route.levelReq <= playerLevel)
                    {
                        minDist = route.tentativeDistance;
                        candidate = route;
                    }
                }
            }

            if (candidate != null)
            {
                FindRouteRecursive(candidate.planetId, endPlanetId, playerLevel);
            }
        }

        /// <summary>
        /// Standard edge relaxation. The comparison is strict, so on equal distances the
        /// predecessor found first is kept.
        /// </summary>
        private void CalculateDist(Node from, Node to, Route route)
        {
            if (to.tentativeDistance > from.tentativeDistance + route.distance)
            {
                to.tentativeDistance = from.tentativeDistance + route.distance;
                to.from = from;
            }
        }

        /// <summary>
        /// Action points for plain travel: the route distance times the energy per unit times the
        /// account's travel cost multiplier, rounded up. For example, 7 × 0.5 × 1 = 3.5 gives 4.
        /// The value is read from the first CfgGame entry.
        /// </summary>
        public int TravelAP(CfgRoute cfgRoute)
        {
            var cfgGameDict = RepositoryDao<CfgGame>.GetAll();
            var cfgGame = cfgGameDict.FirstOrDefault().Value;
            var usrGameAccount = GameAccountService.GetUsrGameAccount();
            return Mathf.CeilToInt(cfgRoute.totalDist * (float)(cfgGame.energyPerTravelUnit * usrGameAccount.TravelCostMult()));
        }

        /// <summary>
        /// Same as TravelAP without the account multiplier. For example, 7 × 2 = 14.
        /// </summary>
        public int SmuggleAP(CfgRoute cfgRoute)
        {
            var cfgGameDict = RepositoryDao<CfgGame>.GetAll();
            var cfgGame = cfgGameDict.FirstOrDefault().Value;
            return Mathf.CeilToInt(cfgRoute.totalDist * (float)cfgGame.energyPerTravelUnit);
        }

        /// <summary>
        /// timeToTravelPerUnit is treated as seconds per distance unit, so dividing by 60 gives
        /// minutes. For example, 7 units × 30 s / 60 = 3.5 minutes.
        /// </summary>
        public double EstimatedSmuggleTimeInMin(CfgRoute cfgRoute)
        {
            var cfgGameDict = RepositoryDao<CfgGame>.GetAll();
            var cfgGame = cfgGameDict.FirstOrDefault().Value;
            return cfgRoute.totalDist * cfgGame.timeToTravelPerUnit / 60;
        }

        /// <summary>
        /// Plain travel takes half as long as smuggling over the same route.
        /// </summary>
        public double EstimatedTravelTimeInMin(CfgRoute cfgRoute)
        {
            return EstimatedSmuggleTimeInMin(cfgRoute) / 2;
        }

        /// <summary>
        /// Dividing by 120 combines the conversion to minutes with halving for plain travel. The
        /// value passed to FormatTime is in minutes.
        /// </summary>
        public string EstimatedTravelTime(CfgRoute cfgRoute)
        {
            var cfgGameDict = RepositoryDao<CfgGame>.GetAll();
            var cfgGame = cfgGameDict.FirstOrDefault().Value;
            var eta = cfgRoute.totalDist * cfgGame.timeToTravelPerUnit / 120;
            return Helpers.FormatTime(eta);
        }

        /// <summary>
        /// Returns an empty string when no target is set. Calling FindRoute here overwrites the
        /// shared search state.
        /// </summary>
        public string EstimatedSmulggingArrivalTime()
        {
            var usrAc = GameAccountService.GetUsrGameAccount();
            if (usrAc.targetPlanetId == string.Empty)
            {
                return string.Empty;
            }

            if (usrAc.abortingTravel)
            {
                // During an abort, the return trip takes as long as the outward part already
                // travelled. For example, an abort 10 minutes after departure made 4 minutes ago
                // leaves 6 minutes.
                var elapsedT = TimeService.TimeElapsed(usrAc.startAbortTime).TotalMinutes;
                var totalT = (usrAc.startAbortTime - usrAc.startTarvelTime).TotalMinutes;
                var ete = totalT - elapsedT;
                return Helpers.FormatTime(ete);
            }
            else
            {
                var cfgRoute = FindRoute(usrAc.startPlanetId, usrAc.targetPlanetId);

                var cfgGameDict = RepositoryDao<CfgGame>.GetAll();
                var cfgGame = cfgGameDict.FirstOrDefault().Value;
                // Full route time in seconds minus the seconds since departure, converted to
                // minutes. The result goes negative once the trip is overdue.
                var eta = (cfgRoute.totalDist * cfgGame.timeToTravelPerUnit - TimeService.TimeElapsed(usrAc.startTarvelTime).TotalSeconds) / 60;
                return Helpers.FormatTime(eta);
            }
        }

        /// <summary>
        /// Picks, among fully cleared planets, the one with the highest levelReq. Because the
        /// comparison is &lt;=, a later planet in the iteration wins ties. It then follows
        /// nextPlanetId until it reaches a planet that needs a higher level or still has locked
        /// stages. The returned list holds at most one planet and is empty when no planet is fully
        /// cleared or the chain runs out.
        /// </summary>
        public List<CfgPlanet> RecommendedPlanetsForBattle()
        {
            var usrGameAccount = GameAccountService.GetUsrGameAccount();
            CfgPlanet cfgTargetPlanet = null;

            int targetLevelReq = 0;
            foreach (var t in usrGameAccount.unlockedstageInPlanets)
            {
                var cfgPlanet = RepositoryDao<CfgPlanet>.Get(t.Key);
                // The dictionary value is compared with the stage count, so a planet counts as
                // cleared when it has at least as many unlocked stages as it has stages.
                if (t.Value >= cfgPlanet.stages.Length)
                {
                    if (targetLevelReq <= cfgPlanet.levelReq)
                    {
                        targetLevelReq = cfgPlanet.levelReq;
                        cfgTargetPlanet = cfgPlanet;
                    }
                }
            }

            List<CfgPlanet> cfgPlanets = new List<CfgPlanet>();

            if (cfgTargetPlanet != null)
            {
                CfgPlanet cfgNextPlanet;
                while (cfgTargetPlanet.nextPlanetId != string.Empty)
                {
                    cfgNextPlanet = RepositoryDao<CfgPlanet>.Get(cfgTargetPlanet.nextPlanetId);

                    //Need Level UP
                    if (cfgNextPlanet.levelReq > cfgTargetPlanet.levelReq)
                    {
                        cfgPlanets.Add(cfgNextPlanet);
                        return cfgPlanets;
                    }
                    else
                    {
                        // At the same level, the next planet is recommended if the player has no
                        // entry for it or still has stages left to unlock there. Otherwise the
                        // walk moves on to it.
                        if (!usrGameAccount.unlockedstageInPlanets.ContainsKey(cfgNextPlanet.repoId) ||
                            cfgNextPlanet.stages.Length > usrGameAccount.unlockedstageInPlanets[cfgNextPlanet.repoId])
                        {
                            cfgPlanets.Add(cfgNextPlanet);
                            return cfgPlanets;
                        }
                    }
                    cfgTargetPlanet = cfgNextPlanet;
                }
            }

            return cfgPlanets;
        }

        public string EstimatedArrivalTime()
        {
            var usrAc = GameAccountService.GetUsrGameAccount();
            if (usrAc.targetPlanetId == string.Empty)
            {
                return string.Empty;
            }

            if (usrAc.abortingTravel)
            {
                var elapsedT = TimeService.TimeElapsed(usrAc.startAbortTime).TotalMinutes;
                var totalT = (usrAc.startAbortTime - usrAc.startTarvelTime).TotalMinutes;
                var ete = totalT - elapsedT;
                return Helpers.FormatTime(ete);
            }
            else
            {
                var cfgRoute = FindRoute(usrAc.startPlanetId, usrAc.targetPlanetId);

                var cfgGameDict = RepositoryDao<CfgGame>.GetAll();
                var cfgGame = cfgGameDict.FirstOrDefault().Value;
                // Same as the smuggling estimate but with the route time halved, because plain
                // travel runs at double speed.
                var eta = (cfgRoute.totalDist * cfgGame.timeToTravelPerUnit / 2 - TimeService.TimeElapsed(usrAc.startTarvelTime).TotalSeconds) / 60;
                return Helpers.FormatTime(eta);
            }
        }


        public Vector3 GetPosition(string CfgPlanetId)
        {
            var cfgPlanet = RepositoryDao<CfgPlanet>.Get(CfgPlanetId);
            return cfgPlanet.pos.v;
        }

        /// <summary>
        /// Returns the current planet's position when no target is set. During a trip it recomputes
        /// the route, converts elapsed seconds into distance units, writes the remaining minutes,
        /// progress and formatted time onto the account, and interpolates along the route's legs.
        /// needUpdateServer is only ever set to true here, never cleared.
        /// </summary>
        public Vector3 GetCurrentPosition(ref bool needUpdateServer)
        {
            Vector3 position = Vector3.zero;
            var usrAc = GameAccountService.GetUsrGameAccount();

            if (usrAc.targetPlanetId == string.Empty)
            {
                var cfgPlanet = RepositoryDao<CfgPlanet>.Get(usrAc.currentPlanetId);
                return cfgPlanet.pos.v;
            }

            var cfgGameDict = RepositoryDao<CfgGame>.GetAll();
            var cfgGame = cfgGameDict.FirstOrDefault().Value;

            var cfgRoute = FindRoute(usrAc.startPlanetId, usrAc.targetPlanetId);

            // While aborting, the ship heads back, so the distance still to go home also measures
            // how far from the route start it is. The legs are walked from the start using that
            // remaining amount.
            if (usrAc.abortingTravel)
            {
                var durT = TimeService.TimeElapsed(usrAc.startAbortTime).TotalSeconds;
                var totalT = (usrAc.startAbortTime - usrAc.startTarvelTime).TotalSeconds;

                float durTact = 0;
                // durTact is seconds per distance unit: half the configured time for plain travel
                // and the full time for smuggling. This matches the halved plain-travel estimates.
                if (usrAc.cfgSmugglingId == string.Empty)
                {
                    durTact = cfgGame.timeToTravelPerUnit / 2;
                }
                else
                {
                    durTact = cfgGame.timeToTravelPerUnit;
                }

                // Example: with durTact 15, 300 s travelled before the abort gives totalUnit 20,
                // and 120 s since the abort gives unit 8. That leaves unitRearmost 12, about 3
                // minutes, and progress 0.4.
                var totalUnit = (float)totalT / durTact;
                var unit = (float)durT / durTact;
                var unitRearmost = Mathf.Max(0, totalUnit - unit);
                usrAc.minutesToFinishTravel = unitRearmost * durTact / 60;
                usrAc.travelProgress = Math.Min(1, unit / totalUnit);
                usrAc.timeToFinishTravel = Helpers.FormatTime(usrAc.minutesToFinishTravel);

                // Each passed leg is subtracted from the remaining amount, and the position moves
                // to the planet just passed. In the leg where the remainder falls, the position is
                // that leg's start plus the remainder along the unit direction. For example, with
                // legs [0,10,15] and 12 remaining, the ship ends 2 units past B toward C.
                for (int i = 0; i < cfgRoute.dist.Length; i++)
                {
                    if (unitRearmost < cfgRoute.dist[i])
                    {
                        if (i > 0)
                        {
                            var current = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[i]);
                            var last = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[i - 1]);

                            Vector3 direction = (current.pos.v - last.pos.v).normalized;
                            position = last.pos.v + unitRearmost * direction;
                        }
                        else
                        {
                            var cfgPlanet = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[0]);
                            position = cfgPlanet.pos.v;
                        }
                        break;
                    }
                    unitRearmost -= cfgRoute.dist[i];

                    var cfgPlanet2 = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[i]);
                    position = cfgPlanet2.pos.v;
                }
                // The remainder reaches zero only when the abort has lasted as long as the outward
                // trip, meaning the ship is back at the start.
                if (unitRearmost <= 0)
                {
                    needUpdateServer = true;
                }
            }
            else
            {
                var dur = TimeService.TimeElapsed(usrAc.startTarvelTime).TotalSeconds;
                float durTact = 0;
                if (usrAc.cfgSmugglingId == string.Empty)
                {
                    durTact = cfgGame.timeToTravelPerUnit / 2;
                }
                else
                {
                    durTact = cfgGame.timeToTravelPerUnit;
                }

                // Example: with durTact 15, 300 s elapsed gives 20 units. On a 25-unit route that
                // leaves (25 - 20) × 15 / 60 = 1.25 minutes and progress 0.8. The remaining
                // minutes go negative after arrival, while progress is capped at 1.
                var unit = (float)dur / durTact;
                usrAc.minutesToFinishTravel = (cfgRoute.totalDist - unit) * durTact / 60;
                usrAc.travelProgress = Math.Min(1, unit / cfgRoute.totalDist);
                usrAc.timeToFinishTravel = Helpers.FormatTime(usrAc.minutesToFinishTravel);

                // Tracks the index of the last planet fully passed in the loop below, so that it
                // can be compared with the account's planet after the walk.
                int i1 = 0;

                for (int i = 0; i < cfgRoute.dist.Length; i++)
                {
                    if (unit < cfgRoute.dist[i])
                    {
                        if (i > 0)
                        {
                            var current = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[i]);
                            var last = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[i - 1]);

                            Vector3 direction = (current.pos.v - last.pos.v).normalized;
                            position = last.pos.v + unit * direction;
                        }
                        else
                        {
                            var cfgPlanet = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[0]);
                            position = cfgPlanet.pos.v;
                        }

                        break;
                    }
                    unit -= cfgRoute.dist[i];

                    var cfgPlanet2 = RepositoryDao<CfgPlanet>.Get(cfgRoute.planetIds[i]);
                    position = cfgPlanet2.pos.v;
                    i1 = i;
                }
                // Asks for a server update when the trip's time is up but the last passed planet
                // on the route is not the account's current planet.
                if (cfgRoute.planetIds[i1] != usrAc.currentPlanetId && usrAc.travelProgress >= 1)
                {
                    needUpdateServer = true;
                }
            }
            return position;
        }

        /// <summary>
        /// Posts the target planet to atlas/travel. The response handler sets status first, then
        /// calls callback, and logs the analytics event only on success and after the callback has
        /// run.
        /// </summary>
        public static void Travel(string targetPlanetId, Action<bool> callback)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form.Add("targetPlanetId", targetPlanetId);
            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;
                callback(b);
                if (b) AnalyticsService.LogEventAtlasTravel();
            };

            Connector.Instance.RequestNeedToken("atlas/travel", form, cb, false, true);
        }

        /// <summary>
        /// Captures the planet, smuggling id, target and abort flag from the account before the
        /// request. The callback compares those snapshots with the same account object's fields at
        /// response time to decide which notices to show.
        /// </summary>
        public static void Update(string cfgConsumableId, Action<bool> callback)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form.Add("cfgConsumableId", cfgConsumableId);

            var acc = GameAccountService.GetUsrGameAccount();
            var lastPlanetId = acc.currentPlanetId;
            var lastCfgSmugglingId = acc.cfgSmugglingId;
            var targetPlanetId = acc.targetPlanetId;
            var lastAbortingTravel = acc.abortingTravel;

            // The target planet's score is read before the request. A zero score leads to the
            // reward panel without a score line.
            var scoreTartgetPlanet = GameAccountService.GetScore(targetPlanetId);

            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;

                if (b)
                {
                    if (acc.currentPlanetId != lastPlanetId)
                    {
                        var cfgPlanet = GetCfgPlanet(acc.currentPlanetId);
                        acc.DisplayShortNotice(string.Format(Language.Get("Arrive {0}."), Language.Get(cfgPlanet.name)));
                    }

                    if (acc.cfgSmugglingId != lastCfgSmugglingId)
                    {
                        // A smuggling run that ended through an abort shows no completion rewards.
                        // Only a run that cleared its smuggling id without aborting does.
                        if (acc.cfgSmugglingId == string.Empty && !lastAbortingTravel)
                        {
                            var usrRewardBundle = ItemService.GetUsrRewardBundleWithoutUsrStage();
                            if (usrRewardBundle != null)
                            {
                                if (scoreTartgetPlanet == 0)
                                {
                                    PanelRewardsVM.CreateIfNone(usrRewardBundle, Language.Get("Smuggling Completed"));
                                }
                                else
                                {
                                    var cfgPlanet = RepositoryDao<CfgPlanet>.Get(acc.currentPlanetId);
                                    var scoreStr = String.Format(Language.Get("Score in {0}:{1:N0}"), cfgPlanet.name, GameAccountService.GetScore(string.Empty));
                                    PanelRewardsVM.CreateIfNone(usrRewardBundle, string.Format("{0}\n{1}", Language.Get("Smuggling Completed"), scoreStr));
                                }
                            }
                        }
                    }
                }

                callback(b);
            };

            Connector.Instance.RequestNeedToken("atlas/update", form, cb, false, false);
        }

        /// <summary>
        /// Localizes the configured planet name through Language.Get.
        /// </summary>
        public static string GetPlanetName(string cfgPlanetId)
        {
            var cfgPlanet = GetCfgPlanet(cfgPlanetId);
            var name = Language.Get(cfgPlanet.name);
            return name;
        }

        public static CfgPlanet GetCfgPlanet(string dataId)
        {
            return RepositoryDao<CfgPlanet>.Get(dataId);
        }

        /// <summary>
        /// Returns the first user planet whose planetId matches, or the default value when none
        /// does.
        /// </summary>
        public static UsrPlanet GetUsrPlanet(string cfgPlanetId)
        {
            return RepositoryDao<UsrPlanet>.GetAll().Where(e => e.Value.planetId == cfgPlanetId).FirstOrDefault().Value;
        }

        public static CfgSchedule GetCfgSchedule(string dataId)
        {
            return RepositoryDao<CfgSchedule>.Get(dataId);
        }

        public static CfgRewardBundle GetCfgRewardBundle(string dataId)
        {
            return RepositoryDao<CfgRewardBundle>.Get(dataId);
        }

        public static CfgRewardVal GetCfgRewardVal(string dataId)
        {
            return RepositoryDao<CfgRewardVal>.Get(dataId);
        }

        /// <summary>
        /// Ranks 0 through 49 of the PlanetAll type for the given planet and period, sorted by
        /// ascending rank.
        /// </summary>
        public static UsrRank[] GetUsrRankForLeaderBoard(string cfgPlanetId, int currentPeriod)
        {
            return RepositoryDao<UsrRank>.GetAll().Values.Where(e => e.planetId == cfgPlanetId && e.period == currentPeriod && e.rank >= 0 && e.rank < 50 && e.rankType == RankType.PlanetAll).OrderBy(e => e.rank).ToArray();
        }

        public static UsrInfo GetUsrInfo(string usrGameAccountId)
        {
            return RepositoryDao<UsrInfo>.Get(usrGameAccountId);
        }

        /// <summary>
        /// Returns the default value when the account has no PlanetAll rank for that planet and
        /// period.
        /// </summary>
        public static UsrRank GetUsrRank(string usrGameAccountId, string planetId, int period)
        {
            return RepositoryDao<UsrRank>.GetAll().Where(e => e.Value.usrGameAccountId == usrGameAccountId && e.Value.period == period && e.Value.planetId == planetId && e.Value.rankType == RankType.PlanetAll).FirstOrDefault().Value;
        }

        /// <summary>
        /// Looks up the smuggling configuration for a directed from/to pair. The pair is not
        /// reversed, so swapping the arguments gives a different lookup.
        /// </summary>
        public static CfgSmuggling GetCfgSmuggling(string fromPlanetId, string toPlanetId)
        {
            return RepositoryDao<CfgSmuggling>.GetAll().Where(e => e.Value.to == toPlanetId && e.Value.from == fromPlanetId).FirstOrDefault().Value;
        }

        /// <summary>
        /// Posts a fixed one-field form to atlas/smuggle. Unlike Abort, it calls callback without a
        /// null check.
        /// </summary>
        public static void Smuggle(Action<bool> callback)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form.Add("x", "1");

            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;
                callback(b);
            };

            Connector.Instance.RequestNeedToken("atlas/smuggle", form, cb, false, true);
        }

        /// <summary>
        /// Sends the consumable id, the stack count and byGem as "1" or "0". On success, the reward
        /// panel appears only if the re-read account no longer has a smuggling id. The analytics
        /// event is logged after any successful response.
        /// </summary>
        public static void FinishSmuggle(string cfgConsumableId, int stack, bool byGem, Action<bool> callback)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form.Add("cfgConsumableId", cfgConsumableId);
            form.Add("stack", stack.ToString());
            form.Add("byGem", byGem ? "1" : "0");

            var acc = GameAccountService.GetUsrGameAccount();
            // Holds the smuggling id captured before the request, which is later passed to
            // GetScore for the score line.
            var cfgPlanetId = acc.cfgSmugglingId;

            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;
                callback(b);

                if (b)
                {
                    // The account is read again so that the check sees the state at response time.
                    acc = GameAccountService.GetUsrGameAccount();
                    if (acc.cfgSmugglingId == string.Empty)
                    {
                        var score = GameAccountService.GetScore(cfgPlanetId);
                        var usrRewardBundle = ItemService.GetUsrRewardBundleWithoutUsrStage();
                        if (usrRewardBundle != null)
                        {
                            if (score > 0)
                                PanelRewardsVM.CreateIfNone(usrRewardBundle, Language.Get("Smuggling Complete") + "\n" + string.Format(Language.Get("Score: {0}"), score));
                            else
                                PanelRewardsVM.CreateIfNone(usrRewardBundle, Language.Get("Smuggling Complete"));
                        }
                    }

                    AnalyticsService.LogEventScoutingComplete(cfgConsumableId, stack, byGem);
                }
            };

            Connector.Instance.RequestNeedToken("atlas/finish_smuggle", form, cb, false, true);
        }

        /// <summary>
        /// Posts a fixed one-field form to atlas/abort. callback is optional here.
        /// </summary>
        public static void Abort(Action<bool> callback)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form.Add("x", "1");

            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;
                if (callback != null)
                    callback(b);
            };

            Connector.Instance.RequestNeedToken("atlas/abort", form, cb, false, true);
        }

        /// <summary>
        /// The planet id goes into the request path, and no form is sent.
        /// </summary>
        public static void Leaderboard(string planetId, Action<bool> callback)
        {

            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;
                if (callback != null)
                    callback(b);
            };

            Connector.Instance.RequestNeedToken(string.Format("rank/get/{0}", planetId), null, cb, false, true);
        }

        /// <summary>
        /// Asks the server for one planet's user data by planetId. The static GetUsrPlanet(string)
        /// overload only reads what is already held locally.
        /// </summary>
        public static void GetUsrPlanet(string cfgPlanetId, Action<bool> callback)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form.Add("planetId", cfgPlanetId);
            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;
                if (callback != null)
                    callback(b);
            };

            Connector.Instance.RequestNeedToken("atlas/get", form, cb, false, true);
        }

        public static void GetUsrPlanets(Action<bool> callback)
        {
            Action<bool> cb = delegate (bool b)
            {
                instance.status = b ? "OK" : Connector.Instance.error;
                if (callback != null)
                    callback(b);
            };

            Connector.Instance.RequestNeedToken("atlas/get/planets", null, cb, false, true);
        }

        /// <summary>
        /// Walks backward along nextPlanetId links, taking the first planet that names the current
        /// one as its next. It returns the first ancestor that has an entry in
        /// unlockedstageInPlanets, or null when the chain ends. For example, in A→B→C starting at C
        /// with only A entered, it returns A.
        /// </summary>
        public static string PrevPlanetWon(string planetId)
        {
            var usrAc = GameAccountService.GetUsrGameAccount();
            while (planetId != null)
            {
                var current = RepositoryDao<CfgPlanet>.Get(planetId);
                var parents = RepositoryDao<CfgPlanet>.GetAll().Values.Where(e => e.nextPlanetId == current.repoId);
                if (parents.Count() > 0)
                {
                    planetId = parents.First().repoId;
                    if (usrAc.unlockedstageInPlanets.ContainsKey(planetId))
                    {
                        return planetId;
                    }
                }
                else
                {
                    planetId = null;
                }
            }

            return planetId;
        }

        /// <summary>
        /// Walks forward along nextPlanetId and returns the first following planet that has an
        /// entry in unlockedstageInPlanets. It returns null when no planet's id matches the current
        /// planet's nextPlanetId.
        /// </summary>
        public static string NextPlanetWon(string planetId)
        {
            var usrAc = GameAccountService.GetUsrGameAccount();
            while (planetId != null)
            {
                var current = RepositoryDao<CfgPlanet>.Get(planetId);
                var childs = RepositoryDao<CfgPlanet>.GetAll().Values.Where(e => e.repoId == current.nextPlanetId);
                if (childs.Count() > 0)
                {
                    planetId = childs.First().repoId;
                    if (usrAc.unlockedstageInPlanets.ContainsKey(planetId))
                    {
                        return planetId;
                    }
                }
                else
                {
                    planetId = null;
                }
            }

            return planetId;
        }
    }
}
