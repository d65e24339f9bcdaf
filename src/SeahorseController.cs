/*
 * Adds nothing to AnimalController; all behaviour is inherited.
 */
using UnityEngine;

public class SeahorseController : AnimalController {
}
