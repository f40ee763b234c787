/*
 * Describes battle character view commands as plain data objects: the base type holds an action
 * kind, and each subclass fixes that kind in both of its constructors and adds its own read-only
 * parameters. A move carries a target, distance and speed, a jump back carries a target and speed,
 * and an attack carries an animation name and a closest distance. Reading action tells the command
 * kinds apart before the subclass parameters are read.
 */
using UnityEngine;

namespace View
{
	public class BattleCharacterViewCommand
	{
		public enum ActionType
		{
			move,
			action,
			jumpBack
		}
		/// <summary>
		/// Set only by the subclass constructors; a bare base command keeps the enum default, move.
		/// </summary>
		protected ActionType _action;

		public BattleCharacterViewCommand()
		{
			// for serialize
		}

		public ActionType action { get { return _action; } }
	}

	public class BattleCharacterMoveViewCommand : BattleCharacterViewCommand
	{
		protected Vector3 _target = Vector3.zero;
		protected float _moveDistance = 1.0f;
		protected float _speed = 1.0f;

		/// <summary>
		/// Leaves _speed at its field default of 1.0.
		/// </summary>
		public BattleCharacterMoveViewCommand() : base() 
		// for serialize
		{
			_action = ActionType.move;
			_target = Vector3.zero;
			_moveDistance = 1.0f;
		}

		public BattleCharacterMoveViewCommand(Vector3 _vTarget, float _vMoveDistance, float _vSpeed) : base() 
		{
			_action = ActionType.move;
			_target = _vTarget;
			_moveDistance = _vMoveDistance;
			_speed = _vSpeed;
		}

		public Vector3 target { get { return _target; } }

		public float moveDistance { get { return _moveDistance; } }
		
		public float speed { get { return _speed; } }
	}

	public class BattleCharacterJumpBackViewCommand : BattleCharacterViewCommand
	{
		protected Vector3 _target = Vector3.zero;
		protected float _speed = 1.0f;

		/// <summary>
		/// Leaves _speed at its field default of 1.0.
		/// </summary>
		public BattleCharacterJumpBackViewCommand() : base() 
			// for serialize
		{
			_action = ActionType.jumpBack;
			_target = Vector3.zero;
		}

		public BattleCharacterJumpBackViewCommand(Vector3 _vTarget, float _vSpeed) : base() 
		{
			_action = ActionType.jumpBack;
			_target = _vTarget;
			_speed = _vSpeed;
		}

		public Vector3 target { get { return _target; } }
		
		public float speed { get { return _speed; } }
	}

	public class BattleCharacterViewAttackCommand : BattleCharacterViewCommand
	{
		protected string _animation;
		protected float _closestDistance = 1.0f;

		/// <summary>
		/// _animation stays null here; only the two-argument constructor sets it.
		/// </summary>
		public BattleCharacterViewAttackCommand() : base()
		// for serialize
		{
			_action = ActionType.action;
			_closestDistance = 1.0f;
		}

		public BattleCharacterViewAttackCommand(string _vAnimation, float _vClosestDistance) : base() 
		{
			_action = ActionType.action;
			_animation = _vAnimation;
			_closestDistance = _vClosestDistance;
		}

		public float closestDistance { get { return _closestDistance; }}

		public string animation { get { return _animation; } }
	}
}
