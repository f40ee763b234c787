/*
 * Drives the sector map of one planet: it picks the planet, loads its config and user map, and
 * mirrors every fleet in operation there as a SubmapPlayerVM kept in fleetVms by repoId. The bool
 * properties reload, update, highlightSelected, scrollNow and explode never change value; only
 * their change notifications matter, as signals to the view. Taps and the shortcut methods move
 * through a landing state: landingPointSelected, then destPointSelected, then Land and
 * LandCallback, with CancelLanding resetting both. GridPoint2(-1, -1) marks "no point" throughout.
 * cfgSubMap stays null until LoadCallback succeeds, so most readers of it check loaded first.
 */
using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids2;
using Model;
using Model.Game;
using Model.SubMap;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
    /// <summary>
    /// Sector map of one planet, the root of scene "SubMap". It loads the planet's map, keeps a
    /// SubmapPlayerVM for every fleet on it, turns taps into the detail panels, and runs the
    /// mothership's landing (a public port first, then a destination in range of it).
    /// Loading waits for login and for the view's bindings: it runs from the first Update.
    /// </summary>
    [ViewModel(typeof(SubmapView))]
    public class SubmapVM : BaseVM
    {
        public class Parameters
        {
        }

        public SubmapVM(VMBundle parameterBundle = null) : base(null)
        {
            // Subscribed for the object's lifetime and removed in Dispose; UpdateFleets ignores
            // the event until loading has finished.
            RepositoryDao<UsrFleetPos>.RepositoryChanged += UpdateFleets;
        }

        #region Properties

        /// <summary>
        /// Notified once, when loading finishes.
        /// </summary>
        public bool reload
        {
            get { return _reload; }
        }

        /// <summary>
        /// Notified after every change to usrSubMap.areas.
        /// </summary>
        public bool update
        {
            get { return _update; }
        }

        /// <summary>
        /// Notified by Highlight after selectedPoint is set.
        /// </summary>
        public bool highlightSelected
        {
            get { return _highlightSelected; }
        }

        /// <summary>
        /// Notified by ScrollTo after selectedPhyPos is set.
        /// </summary>
        public bool scrollNow
        {
            get { return _scrollNow; }
        }

        /// <summary>
        /// Notified once per entity that vanished, with sfxPoint set to its cell just before.
        /// </summary>
        public bool explode
        {
            get { return _explode; }
        }

        public string planetId
        {
            get { return _planetId; }
            private set { SetProperty(ref _planetId, value, () => planetId); }
        }

        public CfgSubMap cfgSubMap
        {
            get { return _cfgSubMap; }
            private set { SetProperty(ref _cfgSubMap, value, () => cfgSubMap); }
        }

        public UsrSubMap usrSubMap
        {
            get { return _usrSubMap; }
            private set { SetProperty(ref _usrSubMap, value, () => usrSubMap); }
        }

        /// <summary>
        /// Falls back to 20 when no CfgGame exists.
        /// </summary>
        public int submapDeployRange
        {
            get { return _submapDeployRange; }
            private set { SetProperty(ref _submapDeployRange, value, () => submapDeployRange); }
        }

        public GridPoint2 selectedPoint
        {
            get { return _selectedPoint; }
            private set { SetProperty(ref _selectedPoint, value, () => selectedPoint); }
        }

        public Vector3 selectedPhyPos
        {
            get { return _selectedPhyPos; }
            private set { SetProperty(ref _selectedPhyPos, value, () => selectedPhyPos); }
        }

        public GridPoint2 selectedLandingPoint
        {
            get { return _selectedLandingPoint; }
            private set { SetProperty(ref _selectedLandingPoint, value, () => selectedLandingPoint); }
        }

        public Vector3 selectedLandingPhyPos
        {
            get { return _selectedLandingPhyPos; }
            private set { SetProperty(ref _selectedLandingPhyPos, value, () => selectedLandingPhyPos); }
        }

        public Vector3 selectedDestPhyPos
        {
            get { return _selectedDestPhyPos; }
            private set { SetProperty(ref _selectedDestPhyPos, value, () => selectedDestPhyPos); }
        }

        public bool landingPointSelected
        {
            get { return _landingPointSelected; }
            private set { SetProperty(ref _landingPointSelected, value, () => landingPointSelected); }
        }

        public bool destPointSelected
        {
            get { return _destPointSelected; }
            private set { SetProperty(ref _destPointSelected, value, () => destPointSelected); }
        }

        public SubmapPlayerVM focusedFleet
        {
            get { return _focusedFleet; }
            private set { SetProperty(ref _focusedFleet, value, () => focusedFleet); }
        }

        public bool tapEnabled
        {
            get { return _tapEnabled; }
            private set { SetProperty(ref _tapEnabled, value, () => tapEnabled); }
        }

        public GridPoint2 myGridPos
        {
            get { return _myGridPos; }
            private set { SetProperty(ref _myGridPos, value, () => myGridPos); }
        }

        public GridPoint2 sfxPoint
        {
            get { return _sfxPoint; }
            private set { SetProperty(ref _sfxPoint, value, () => sfxPoint); }
        }

        #endregion

        #region Loading

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // loading blocks a second call while the server request is pending; a failed load
            // leaves loading set, so only the Retry button of the error message starts it again.
            if (!loading && !loaded && GameAccountService.loginDone)
            {
                Load();
            }
        }

        /// <summary>
        /// The planet is the one the scene was opened for ("SubMap planet"), else the account's
        /// current planet. A map not fetched yet is asked from the server first.
        /// </summary>
        void Load()
        {
            loading = true;
            acc = GameAccountService.GetUsrGameAccount();
            // Read but not cleared here, so the chosen planet stays in PlayerPrefs.
            var planet = PlayerPrefs.GetString("SubMap planet", string.Empty);
            planetId = planet != string.Empty ? planet : acc.currentPlanetId;

            // A map already in the repository skips the request and goes straight to the callback.
            if (RepositoryDao<UsrSubMap>.Get(SubMapService.GetUsrSubMapId(planetId)) == null)
            {
                SubMapService.GetUsrSubMap(planetId, LoadCallback);
            }
            else
            {
                LoadCallback(true);
            }
        }

        void LoadCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", SubMapService.status, "Retry", Load, false);
                return;
            }

            cfgSubMap = RepositoryDao<CfgSubMap>.Get(planetId);
            usrSubMap = RepositoryDao<UsrSubMap>.Get(SubMapService.GetUsrSubMapId(planetId));
            // An empty repository yields a default pair whose Value is null, which leads to the
            // fallback range.
            var cfgGame = RepositoryDao<CfgGame>.GetAll().FirstOrDefault().Value;
            submapDeployRange = cfgGame != null ? cfgGame.submapDeployRange : 20;

            // From here every change to the map's areas goes through UpdateAreas and its explosion
            // check.
            Bind(usrSubMap, u => u.areas, UpdateAreas);
            var mothershipPos = SubMapService.GetMothershipPos();
            if (mothershipPos != null)
            {
                // Only the mothership's from field is watched, and only if a mothership exists at
                // load time.
                Bind(mothershipPos, m => m.from, UpdateMyPos);
            }

            // The first snapshot is taken now, so the first UpdateAreas compares against the
            // loaded state rather than an empty one.
            SnapshotEntities();
            // Must be set before UpdateFleets and the focus helpers, which otherwise return early
            // or give (-1, -1).
            loaded = true;
            loading = false;
            OnPropertyChanged(() => reload);

            UpdateMyPos();
            UpdateFleets();
            // Taps start disabled while any popup is open.
            tapEnabled = PopupVM.InstanceCount() == 0;

            // A fleet chosen in the fleet list ("submap focus") is focused once; otherwise the map
            // opens on the mothership, or on the first port while it has not landed yet.
            var focusId = PlayerPrefs.GetString("submap focus", string.Empty);
            var focusPos = focusId != string.Empty ? RepositoryDao<UsrFleetPos>.Get(focusId) : null;
            // Cleared right after reading, so the request applies only to this load.
            PlayerPrefs.SetString("submap focus", string.Empty);
            // A fleet on another planet falls through to the default choice.
            if (focusPos != null && focusPos.planetId == planetId)
            {
                Focus(focusPos);
            }
            else if (SubMapService.IsLanded(planetId))
            {
                FocusMothership();
            }
            else
            {
                // NextLandingPort advances portIndex from -1 to 0, so this scroll shows the first
                // port and later FocusNextLandingPort calls continue from the second.
                ScrollTo(NextLandingPort());
            }
        }

        /// <summary>
        /// Entities that disappear from the map (destroyed or removed) get an explosion at their
        /// cell.
        /// </summary>
        void UpdateAreas()
        {
            // The old dictionary stays intact because SnapshotEntities replaces entityPoints
            // instead of clearing it.
            var before = entityPoints;
            SnapshotEntities();
            // Each cell that held an entity before and holds none now sets sfxPoint and raises
            // explode once, so two vanished entities give two notifications, each with its own
            // cell.
            foreach (var pointStr in before.Keys)
            {
                if (!entityPoints.ContainsKey(pointStr))
                {
                    sfxPoint = before[pointStr];
                    OnPropertyChanged(() => explode);
                }
            }
            // Raised on every areas change, whether or not anything exploded.
            OnPropertyChanged(() => update);
        }

        void SnapshotEntities()
        {
            entityPoints = new Dictionary<string, GridPoint2>();
            // Without map data the snapshot stays empty, so the next comparison finds nothing that
            // vanished.
            if (usrSubMap == null || usrSubMap.areas == null)
            {
                return;
            }
            foreach (var point in AllPoints())
            {
                var pointStr = SubMapService.PointToStr(point);
                Uai uai;
                // A cell counts as holding an entity only if its entry exists and has a non-empty
                // i; the key is the cell's PointToStr form.
                if (usrSubMap.areas.TryGetValue(pointStr, out uai) && !string.IsNullOrEmpty(uai.i))
                {
                    entityPoints[pointStr] = point;
                }
            }
        }

        IEnumerable<GridPoint2> AllPoints()
        {
            // Walks areaTypes row by row in the same order on every call, which gives
            // NextLandingPort and FindArea a stable order.
            for (int i = 0; i < cfgSubMap.areaTypes.Length; i++)
            {
                for (int j = 0; j < cfgSubMap.areaTypes[i].Length; j++)
                {
                    yield return SubMapService.XyToGridPoint(i, j);
                }
            }
        }

        /// <summary>
        /// Keeps one SubmapPlayerVM per fleet in operation on this planet.
        /// </summary>
        void UpdateFleets()
        {
            if (!loaded)
            {
                return;
            }
            // A fleet leaves the map by changing planet or by leaving operation; either way its
            // view model is removed below.
            var fleets = RepositoryDao<UsrFleetPos>.GetAll().Values
                .Where(e => e.planetId == planetId && e.InOperation()).ToList();
            foreach (var fleet in fleets)
            {
                // Existing view models are kept, so their bindings survive repository updates.
                if (!fleetVms.ContainsKey(fleet.repoId))
                {
                    fleetVms[fleet.repoId] = SubmapPlayerVM.Create(fleet);
                }
            }
            // Keys are copied to an array because entries are removed inside the loop.
            foreach (var key in fleetVms.Keys.ToArray())
            {
                if (!fleets.Any(e => e.repoId == key))
                {
                    // Focus is dropped first so focusedFleet never holds a closed view model.
                    if (focusedFleet == fleetVms[key])
                    {
                        focusedFleet = null;
                    }
                    fleetVms[key].Close();
                    fleetVms.Remove(key);
                }
            }

            var ui = VMManager.ResolveSingle<UiSubmapVM>(e => !e.closed);
            if (ui != null)
            {
                // Lets the UI panel take up the mothership's view model, which may have just been
                // created or closed.
                ui.AssignMotherShipVM();
            }
        }

        void UpdateMyPos()
        {
            var mothershipPos = SubMapService.GetMothershipPos();
            // Counts only a mothership landed on this planet; otherwise myGridPos becomes (-1,
            // -1).
            if (mothershipPos != null && mothershipPos.planetId == planetId && mothershipPos.IsLanded())
            {
                myGridPos = SubMapService.MapPointToGridPoint2(mothershipPos.from);
            }
            else
            {
                myGridPos = new GridPoint2(-1, -1);
            }
        }

        public override void Dispose()
        {
            // RepositoryChanged is a static event, so unsubscribing keeps later repository changes
            // from reaching this disposed object.
            RepositoryDao<UsrFleetPos>.RepositoryChanged -= UpdateFleets;
            foreach (var vm in fleetVms.Values)
            {
                vm.Close();
            }
            fleetVms.Clear();
            base.Dispose();
        }

        #endregion

        #region Pan and focus

        public void EnablePan()
        {
            tapEnabled = true;
        }

        public void DisablePan()
        {
            tapEnabled = false;
        }

        public void ScrollTo(GridPoint2 point)
        {
            // A failed search such as FindArea or NextLandingPort returns (-1, -1), and then
            // nothing scrolls.
            if (point.X == -1 && point.Y == -1)
            {
                return;
            }
            focusedFleet = null;
            selectedPhyPos = SubMapService.GridPointToPhyPos(point);
            OnPropertyChanged(() => scrollNow);
        }

        void Highlight(GridPoint2 point)
        {
            if (point.X == -1 && point.Y == -1)
            {
                return;
            }
            ScrollTo(point);
            // Set after ScrollTo, which itself leaves selectedPoint unchanged.
            selectedPoint = point;
            OnPropertyChanged(() => highlightSelected);
        }

        public void Focus(UsrFleetPos usrFleetPos)
        {
            SubmapPlayerVM vm;
            // A fleet not yet mirrored, for example one not in operation, gets a view model here;
            // the next UpdateFleets closes it again if it is still not in operation on this
            // planet.
            if (!fleetVms.TryGetValue(usrFleetPos.repoId, out vm))
            {
                vm = SubmapPlayerVM.Create(usrFleetPos);
                fleetVms[usrFleetPos.repoId] = vm;
            }
            selectedPoint = usrFleetPos.currentGridPos;
            // Set directly so focusing the same fleet again still re-centres the map.
            _focusedFleet = vm;
            OnPropertyChanged(() => focusedFleet);
        }

        public void FocusMothership()
        {
            var mothershipPos = SubMapService.GetMothershipPos();
            // Nothing happens while the mothership does not exist or is on another planet.
            if (mothershipPos != null && mothershipPos.planetId == planetId)
            {
                Focus(mothershipPos);
            }
        }

        public void FocusCapital()
        {
            ScrollTo(FindArea(SubMapService.IsCapital));
        }

        public void HighlightCapital()
        {
            Highlight(FindArea(SubMapService.IsCapital));
        }

        public void HighLightACity()
        {
            // Capitals are excluded, so only ordinary cities are highlighted.
            Highlight(FindArea(a => SubMapService.IsCity(a) && !SubMapService.IsCapital(a)));
        }

        /// <summary>
        /// An NPC is any entity on the map that is neither a city, a capital nor a port.
        /// </summary>
        public void HighlightANpc()
        {
            // Follows entityPoints' enumeration order, so which NPC is chosen is not fixed.
            foreach (var pointStr in entityPoints.Keys)
            {
                var a = usrSubMap.areas[pointStr].a;
                if (!SubMapService.IsCity(a) && !SubMapService.IsCapital(a) && !SubMapService.IsPublicPort(a))
                {
                    Highlight(entityPoints[pointStr]);
                    return;
                }
            }
        }

        /// <summary>
        /// Each call moves on to the next public port of the map, wrapping round.
        /// </summary>
        public void FocusNextLandingPort()
        {
            Highlight(NextLandingPort());
        }

        GridPoint2 NextLandingPort()
        {
            // Rebuilt on each call, so the index wraps against the current count: with 3 ports,
            // successive calls give 0, 1, 2, 0.
            var ports = AllPoints().Where(p => SubMapService.IsPublicPort(cfgSubMap.GetAreaType(p))).ToList();
            if (ports.Count == 0)
            {
                return new GridPoint2(-1, -1);
            }
            portIndex = (portIndex + 1) % ports.Count;
            return ports[portIndex];
        }

        GridPoint2 FindArea(System.Func<int, bool> areaTest)
        {
            // Before loading cfgSubMap is null, so the search reports no point.
            if (!loaded)
            {
                return new GridPoint2(-1, -1);
            }
            foreach (var point in AllPoints())
            {
                if (areaTest(cfgSubMap.GetAreaType(point)))
                {
                    return point;
                }
            }
            return new GridPoint2(-1, -1);
        }

        #endregion

        #region Taps

        /// <summary>
        /// While the mothership is choosing where to land, taps pick the port and then the
        /// destination. Otherwise a tap on an entity opens the capital or city detail, and a tap
        /// on a fleet elsewhere opens its panel.
        /// </summary>
        public void OnTap(GridPoint2 point, Vector2 phyPos)
        {
            // Taps are ignored before loading, while tapEnabled is off, or on a point that fails
            // IsValid with 6.
            if (!loaded || !tapEnabled || !cfgSubMap.IsValid(point, 6))
            {
                return;
            }
            selectedPoint = point;
            selectedPhyPos = SubMapService.GridPointToPhyPos(point);

            // Once a port is chosen, every tap is a destination attempt until the landing is
            // confirmed or cancelled.
            if (landingPointSelected)
            {
                SelectDestination(point);
                return;
            }
            if (SubMapService.IsPublicPort(cfgSubMap.GetAreaType(point)))
            {
                // A landed mothership can pick a port again only while it sits on a public port;
                // otherwise a port tap only moves the selection.
                if (!SubMapService.IsLanded(planetId) || IsMothershipOnPublicPort())
                {
                    SelectLandingPort(point);
                }
                return;
            }

            // An entity's panel lists the fleets holding it (the city's occupier, the capital's
            // stationed troops), so a tap on an entity opens it before a fleet standing there.
            var usrEntity = FindEntity(point);
            if (usrEntity != null)
            {
                if (SubMapService.IsCapital(cfgSubMap.GetAreaType(point)))
                {
                    PopupContainerVM.SetPopup(PanelCapitalDetailVM.Create(usrEntity, cfgSubMap, usrSubMap, point));
                }
                else
                {
                    PopupContainerVM.SetPopup(PanelCityDetailVM.Create(usrEntity));
                }
                return;
            }

            // The first fleet found at the cell wins; others sharing it cannot be reached by
            // tapping.
            var fleet = RepositoryDao<UsrFleetPos>.GetAll().Values.FirstOrDefault(e =>
                e.planetId == planetId && e.InOperation() && e.currentGridPos == point);
            if (fleet != null)
            {
                PopupContainerVM.SetPopup(PanelSubmapPlayerVM.Create(fleet, point));
            }
        }

        UsrEntity FindEntity(GridPoint2 point)
        {
            var pointStr = SubMapService.PointToStr(point);
            // An entity may cover several cells; a match on any of them counts.
            return RepositoryDao<UsrEntity>.GetAll().Values.FirstOrDefault(e =>
                e.planetId == planetId && e.cells != null && e.cells.ContainsKey(pointStr));
        }

        void SelectLandingPort(GridPoint2 point)
        {
            selectedLandingPoint = point;
            selectedLandingPhyPos = SubMapService.GridPointToPhyPos(point);
            // Clears any earlier destination, so choosing a new port restarts the second step.
            destPointSelected = false;
            landingPointSelected = true;
            var ui = VMManager.ResolveSingle<UiSubmapVM>(e => !e.closed);
            if (ui != null)
            {
                ui.ChooseDestinationToLand();
            }
        }

        /// <summary>
        /// The destination has to be a valid cell in deploy range of the chosen port; the landing
        /// is sent after the player confirms it.
        /// </summary>
        void SelectDestination(GridPoint2 point)
        {
            // Tapping the port itself or a sea cell is ignored without a message.
            if (point == selectedLandingPoint || SubMapService.IsSea(cfgSubMap.GetAreaType(point)))
            {
                return;
            }
            // With the default range 20, a distance of exactly 20 is accepted and anything above
            // it refused.
            if (DynamicMap.EuclideanDistance(selectedLandingPoint, point) > submapDeployRange)
            {
                MessageVM.CreateMessage("Notice", "Your destination is out of range.", "OK", null);
                return;
            }
            // Private, because only Land sends it on.
            selectedDestPoint = point;
            selectedDestPhyPos = SubMapService.GridPointToPhyPos(point);
            destPointSelected = true;
            // OK sends the landing; Cancel resets the whole selection through CancelLanding.
            MessageVM.CreateMessage("Confirmation", Language.Get("Land the mothership here?"), "OK", Land, true, "Cancel", CancelLanding);
        }

        void Land()
        {
            SubMapService.Land(planetId, selectedLandingPoint, selectedDestPoint, LandCallback);
        }

        void LandCallback(bool status)
        {
            if (!status)
            {
                // Retry sends the same port and destination again.
                MessageVM.CreateMessage("Error", SubMapService.status, "Retry", Land, true, "Cancel", CancelLanding);
                return;
            }
            // Leaves landing mode before the positions and fleets are refreshed.
            CancelLanding();
            UpdateMyPos();
            // The landed mothership is now in operation: it gets its SubmapPlayerVM here, since
            // a changed position does not raise RepositoryChanged.
            UpdateFleets();
            var ui = VMManager.ResolveSingle<UiSubmapVM>(e => !e.closed);
            if (ui != null)
            {
                ui.AssignMotherShipVM();
                ui.ShowAidIfNotLanded();
            }
            FocusMothership();
        }

        void CancelLanding()
        {
            landingPointSelected = false;
            destPointSelected = false;
            // selectedDestPoint is left alone; SelectDestination overwrites it before the next
            // landing.
            selectedLandingPoint = new GridPoint2(-1, -1);
        }

        /// <summary>
        /// The quest hint's shortcut: picks the next public port as if it were tapped.
        /// </summary>
        public void TapLandingPort()
        {
            var port = NextLandingPort();
            if (port.X == -1 && port.Y == -1)
            {
                return;
            }
            // Highlight scrolls to the port before it becomes the landing port.
            Highlight(port);
            SelectLandingPort(port);
        }

        /// <summary>
        /// The quest hint's shortcut: picks the nearest ground cell next to the chosen port.
        /// </summary>
        public void TapLandingDestination()
        {
            if (!landingPointSelected)
            {
                TapLandingPort();
            }
            // Still unset here means the map has no public port.
            if (!landingPointSelected)
            {
                return;
            }
            // The six neighbours are tried in this fixed order; the first valid cell that is
            // neither sea nor a port is taken, and if none fits nothing is selected.
            foreach (var dir in new[] { PointyHexPoint.East, PointyHexPoint.NorthEast, PointyHexPoint.NorthWest,
                PointyHexPoint.West, PointyHexPoint.SouthWest, PointyHexPoint.SouthEast })
            {
                var point = selectedLandingPoint + dir;
                var type = cfgSubMap.GetAreaType(point);
                if (cfgSubMap.IsValid(point, 6) && !SubMapService.IsSea(type) && !SubMapService.IsPublicPort(type))
                {
                    Highlight(point);
                    SelectDestination(point);
                    return;
                }
            }
        }

        #endregion

        #region Fleet actions

        public bool IsMothershipOnPublicPort()
        {
            var mothershipPos = SubMapService.GetMothershipPos();
            // loaded is tested first, so cfgSubMap is not read before loading.
            return loaded && mothershipPos != null && mothershipPos.planetId == planetId && mothershipPos.IsLanded()
                   && SubMapService.IsPublicPort(cfgSubMap.GetAreaType(SubMapService.MapPointToGridPoint2(mothershipPos.from)));
        }

        public bool IsSelectedPointInRange()
        {
            // The mothership's cell must be valid for the map's row count, and the selected point
            // must lie within deploy range of it.
            return SubMapService.IsGridPointValid(myGridPos, cfgSubMap.areaTypes.Length, true)
                   && DynamicMap.EuclideanDistance(myGridPos, selectedPoint) <= submapDeployRange;
        }

        /// <summary>
        /// Opens the deploy panel for a free offense fleet against a fleet or an entity.
        /// </summary>
        public void Attack(string targetUsrFleetPosId, string targetEntityId)
        {
            if (!SubMapService.IsLanded(planetId))
            {
                MessageVM.CreateMessage("Notice", "You have not landed on this planet yet.", "OK", null);
                return;
            }
            if (!IsSelectedPointInRange())
            {
                MessageVM.CreateMessage("Notice", "Your destination is out of range.", "OK", null);
                return;
            }
            // None means every offense fleet is busy.
            var type = GameAccountService.GetAvailableOffenseFleetType();
            if (type == FleetType.None)
            {
                MessageVM.CreateMessage("Info", "All your fleets are in operation now.", "OK", null);
                return;
            }
            PanelDeployFleetVM.Create(targetUsrFleetPosId, type, targetEntityId);
        }

        /// <summary>
        /// Sends a spy to the point where the target fleet is, after the player confirms.
        /// </summary>
        public void Spy(GridPoint2 point, string targetUsrFleetPosId)
        {
            if (!SubMapService.IsLanded(planetId))
            {
                MessageVM.CreateMessage("Notice", "You have not landed on this planet yet.", "OK", null);
                return;
            }
            // Declared before it is assigned so the lambda can refer to send itself and offer the
            // same request again on failure.
            EventDelegate.Callback send = null;
            send = () => SubMapService.Spy(planetId, point, targetUsrFleetPosId, (status) =>
            {
                if (!status)
                {
                    // Success needs no handling here; only a failure shows a message, with Retry.
                    MessageVM.CreateMessage("Error", SubMapService.status, "Retry", send, true, "Cancel");
                }
            });
            MessageVM.CreateMessage("Confirmation", Language.Get("Send a spy to this target?"), "OK", send, true, "Cancel");
        }

        #endregion

        private bool _reload;
        private bool _update;
        private bool _highlightSelected;
        private bool _scrollNow;
        private bool _explode;
        private string _planetId = string.Empty;
        private CfgSubMap _cfgSubMap;
        private UsrSubMap _usrSubMap;
        private int _submapDeployRange = 20;
        private GridPoint2 _selectedPoint = new GridPoint2(-1, -1);
        private Vector3 _selectedPhyPos;
        private GridPoint2 _selectedLandingPoint = new GridPoint2(-1, -1);
        private Vector3 _selectedLandingPhyPos;
        private Vector3 _selectedDestPhyPos;
        private bool _landingPointSelected;
        private bool _destPointSelected;
        private SubmapPlayerVM _focusedFleet;
        private bool _tapEnabled = true;
        private GridPoint2 _myGridPos = new GridPoint2(-1, -1);
        private GridPoint2 _sfxPoint;

        private GridPoint2 selectedDestPoint = new GridPoint2(-1, -1);
        private UsrGameAccount acc;
        private bool loaded;
        private bool loading;
        /// <summary>
        /// Starts at -1 so the first NextLandingPort call returns index 0.
        /// </summary>
        private int portIndex = -1;
        /// <summary>
        /// Cell string to grid point for each cell that held an entity at the last snapshot.
        /// </summary>
        private Dictionary<string, GridPoint2> entityPoints = new Dictionary<string, GridPoint2>();
        /// <summary>
        /// Fleet repoId to the view model shown for that fleet.
        /// </summary>
        private Dictionary<string, SubmapPlayerVM> fleetVms = new Dictionary<string, SubmapPlayerVM>();
    }
}
