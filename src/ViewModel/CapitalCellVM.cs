/*
 * Works out a display status for one cell of a capital from the cell, its owning entity and the
 * player's game account, and keeps that status current. Create packs a cell and an entity into a
 * VMBundle. The constructor reads them back and hands them to UpdateContent, which stores them,
 * fetches the account and binds UpdateStatus to the entity's battle flag, the cell's fleet
 * positions and stage count, and the account's alliance id. UpdateStatus then picks one Status
 * value from whether a battle has started and who holds the cell.
 */
using System.Linq.Expressions;

namespace ViewModel
{
    [ViewModel(typeof(View.CapitalCellView))]
    public class CapitalCellVM : BaseVM
    {
        /// <summary>
        /// Views bind to status, and UpdateStatus is the only method in this class that sets it.
        /// </summary>
        public enum Status
        {
            Normal,
            ConqueredByUs, //经营
            ConqueredByOthers,
            UnderAttack1,
            UnderAttack2
        }

        private Status _status;
        public Status status
        {
            get { return _status; }
            set { SetProperty(ref _status, value, () => status); }
        }

        private Model.SubMap.UsrCell _usrCell;
        public Model.SubMap.UsrCell usrCell
        {
            get { return _usrCell; }
            set { SetProperty(ref _usrCell, value, () => usrCell); }
        }

        private Model.SubMap.UsrEntity _usrEntity;
        public Model.SubMap.UsrEntity usrEntity
        {
            get { return _usrEntity; }
            set { SetProperty(ref _usrEntity, value, () => usrEntity); }
        }
        /// <summary>
        /// The account is read once in UpdateContent, and UpdateStatus takes its alliance and repo
        /// ids from here, so UpdateStatus depends on UpdateContent having set this field first.
        /// </summary>
        private Model.Game.UsrGameAccount acc;
        public CapitalCellVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public static CapitalCellVM Create(Model.SubMap.UsrCell kUsrCell, Model.SubMap.UsrEntity kUsrEntity)
        {
            VMBundle vmBundle = new VMBundle();
            Parameters ps = new Parameters()
            {
                usrCell = kUsrCell,
                usrEntity = kUsrEntity,
            };
            vmBundle.Write(ps);
            return CreateViewModel<CapitalCellVM>(vmBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            // Drops the bindings from an earlier call, so a reused view model stops following the
            // old cell and entity.
            ClearBindings();
            usrCell = parameters.usrCell;
            usrEntity = parameters.usrEntity;
            this.Bind(usrEntity, (u) => u.battleStarted, UpdateStatus);
            this.Bind(usrCell, (u) => u.usrFleetPosIds, UpdateStatus);
            this.Bind(usrCell, (u) => u.stageCount, UpdateStatus);

            acc = Service.GameAccountService.GetUsrGameAccount();
            this.Bind(acc, (g) => g.allianceId, UpdateStatus);
            // Called directly so that status is set at once, before any bound value changes.
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            if (!usrEntity.battleStarted) //空闲
            {
                if (usrCell.allianceId == string.Empty) //无NPC盟
                {
                    status = Status.Normal;
                }
                else if (usrCell.IsConqueredByUs(acc.allianceId, acc.repoId)) //我方经营
                {
                    status = Status.ConqueredByUs;
                }
                else //敌方经营
                {
                    status = Status.ConqueredByOthers;
                }
            }
            else //进攻中
            {
                // During a battle on a cell with no alliance id, a stage count of exactly 1 takes
                // priority over every later check; for example, stageCount 1 with an emptied outer
                // line still gives UnderAttack1.
                if (usrCell.allianceId == string.Empty) //无NPC盟
                {
                    if (usrCell.stageCount == 1)
                    {
                        status = Status.UnderAttack1;
                    }
                    else if (usrCell.IsEmptied()) //外线为空
                    {
                        status = Status.UnderAttack2;
                    }
                    else if (usrCell.IsConqueredByUs(acc.allianceId, acc.repoId)) //我方
                    {
                        status = Status.ConqueredByUs;
                    }
                    else if (usrCell.IsConqueredByOther(acc.allianceId, acc.repoId)) //敌方
                    {
                        status = Status.ConqueredByOthers;
                    }
                    else
                    {
                        status = Status.Normal;
                    }
                }
                else if (usrCell.allianceId == Service.GameAccountService.GetUsrGameAccount().allianceId) //盟友
                {
                    // When the cell has an alliance id, only the alliance is compared here, using
                    // the account fetched fresh from the service rather than acc; the repo id
                    // plays no part in this branch.
                    status = Status.ConqueredByUs;
                }
                else //敌方
                {
                    status = Status.ConqueredByOthers;
                }
            }
        }
        public class Parameters
        {
            public Model.SubMap.UsrCell usrCell;
            public Model.SubMap.UsrEntity usrEntity;
        }
    }
}
