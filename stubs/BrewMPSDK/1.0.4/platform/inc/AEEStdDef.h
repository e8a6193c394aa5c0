/* Stand-in for the headers of Brew MP platform 1.0.4 (BREWMP_PLATFORM): empty. */
