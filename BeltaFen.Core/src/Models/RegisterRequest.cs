/*
 * Holds the values for creating an account: id, email, password, name, country, phone and
 * language.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class RegisterRequest
    {
        public Guid Id { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public string Name { get; set; }

        public Country Country { get; set; }

        public string Phone { get; set; }

        public string Language { get; set; }
    }
}
