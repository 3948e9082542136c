/*
 * Drives a rigidbody's horizontal motion from an input axis, once per physics step. FixedUpdate
 * reads the axis and the body's velocity, then picks ground or aerial handling from the ground
 * sensor's contact. On the ground, input pushes toward maxSpeed or brakes against the current
 * motion; with no input, friction slows the body until the next step would reverse it, and then
 * the x velocity is zeroed. In the air, the same accelerate-or-brake logic runs with the aerial
 * rates. After a level-end message arrives while enabled, input is read as zero.
 */
using UnityEngine;

namespace Bubble.Players {
    public class PlayerMovementControl : MonoBehaviour {
        /// <summary>
        /// Dead zones: any speed or axis magnitude at or below 0.05 counts as zero, so the
        /// direction properties return 0 instead of the sign of noise.
        /// </summary>
        private const float MinimumSpeedThreshold = 0.05f;
        private const float MinimumInputThreshold = 0.05f;

        private Rigidbody body;
        private ContactSensor groundSensor;
        private PlayerAnimation playerAnim;
        private AudioSource sound;

        private bool wasGrounded;

        private float input;
        private Vector3 velocity;

        public string inputAxis = "Horizontal";

        public float accelRate = 8;
        public float decelRate = 8;
        public float frictionRate = 8;
        public float maxSpeed = 7;

        public float aerialAccelRate = 4;
        public float aerialDecelRate = 2;
        public float aerialMaxSpeed = 5;

        private bool allowInput = true;

        private bool inputting {
            get { return Mathf.Abs(input) > MinimumInputThreshold; }
        }

        private int inputDirection {
            // The inputting guard is needed because Mathf.Sign(0) returns 1. Example: an input of
            // -0.3 gives -1, while 0.04 gives 0.
            get { return inputting ? Mathf.RoundToInt(Mathf.Sign(input)) : 0; }
        }

        private float speed {
            get { return Mathf.Abs(velocity.x); }
        }

        private bool moving {
            get { return speed > MinimumSpeedThreshold; }
        }

        private int movementDirection {
            get { return moving ? Mathf.RoundToInt(Mathf.Sign(velocity.x)) : 0; }
        }

        private void Wire() {
            var root = GetComponentInParent<Nesting.Root>();

            body = root.GetComponentInChildren<Rigidbody>();
            groundSensor = root.GetComponentInChildren<ContactSensor>();
            playerAnim = root.GetComponentInChildren<PlayerAnimation>();
            sound = GetComponentInChildren<AudioSource>();
        }

        private void OnEnable() {
            Messaging.MessageBus.Subscribe<Interaction.LevelEndMessage>(OnLevelEnd);
        }

        private void OnDisable() {
            Messaging.MessageBus.Unsubscribe<Interaction.LevelEndMessage>(OnLevelEnd);
        }

        private void OnLevelEnd(Interaction.LevelEndMessage message) {
            allowInput = false;
        }

        private void FixedUpdate() {
            // A zero input after level end sends the ground branch to friction or a stop, so the
            // player coasts to rest.
            input = allowInput ? Input.GetAxis(inputAxis) : 0;
            // The velocity is cached once per step, so every derived property reads the velocity
            // as it was before this step's forces.
            velocity = body.velocity;

            var grounded = groundSensor.hasContact;

            playerAnim.grounded = grounded;

            if(grounded) {
                GroundControl();
            }
            else {
                AerialControl();
            }

            // This must be stored after the control step, so that GroundControl and ApplyFriction
            // see the previous step's grounded state and can detect the first step after landing.
            wasGrounded = grounded;
        }

        private void GroundControl() {
            playerAnim.running = moving;
            playerAnim.runningSpeed = speed;

            if(!wasGrounded) {
                PlayLandingSound();
            }

            // When stopped, facing is left unchanged, so the animation keeps its last direction.
            if(movementDirection != 0) {
                playerAnim.movingLeft = movementDirection == -1;
            }

            if(inputting) {
                AccelOrDecel(accelRate, decelRate, maxSpeed);
            }
            else if(moving) {
                ApplyFriction();
            }
            else {
                StopMoving();
            }
        }

        private void AerialControl() {
            AccelOrDecel(aerialAccelRate, aerialDecelRate, aerialMaxSpeed);
        }

        private void AccelOrDecel(float accel, float decel, float speedLimit) {
            // This brakes only when the body is moving against the input. With no input in the
            // air, the direction differs, so Decel runs with an input of 0 and adds no force.
            var diffDirection = movementDirection != inputDirection;

            if(moving && diffDirection) {
                Decel(decel);
            }
            else {
                Accel(accel, speedLimit);
            }
        }

        private void Accel(float rate, float speedLimit) {
            var force = Vector3.right * rate * input;

            // The cap is checked only before pushing, so a single step can carry the speed
            // slightly past the limit.
            var canAccel = speed < speedLimit;

            if(canAccel) {
                body.AddForce(force, ForceMode.Acceleration);
            }
        }

        private void Decel(float rate) {
            // There is no speed cap, because the input opposes the motion here and this force
            // always points against the velocity.
            var force = Vector3.right * rate * input;

            body.AddForce(force, ForceMode.Acceleration);
        }

        private void ApplyFriction() {
            // On the first grounded step with no input, the x velocity is cut at once instead of
            // easing down.
            if(!wasGrounded) {
                StopMoving();
                return;
            }

            var force = Vector3.right * frictionRate * movementDirection * -1;

            // This projects one step of friction to see whether x would cross zero. Example, with
            // no y or z velocity: vx = 0.1, frictionRate = 8 and a step of 0.02 give 0.1 - 0.16 =
            // -0.06, a dot product below 0, so the body stops.
            var result    = velocity + force * Time.deltaTime;
            var dotResult = Vector3.Dot(velocity, result);

            var changedDirection = dotResult <= 0;

            if(changedDirection) {
                StopMoving();
            }
            else {
                body.AddForce(force, ForceMode.Acceleration);
            }
        }

        private void StopMoving() {
            // The velocity is read fresh from the body, so that vertical and depth motion are
            // kept.
            var newVelocity = body.velocity;
            newVelocity.x = 0;

            body.velocity = newVelocity;
        }

        private void PlayLandingSound() {
            sound.Play();
        }
    }
}
